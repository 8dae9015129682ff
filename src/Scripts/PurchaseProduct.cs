/*
 * Turns a character's displayed name into a lowercase product id and asks the scene's Purchaser to
 * buy it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseProduct : MonoBehaviour
{
    public Text textOfCharacter;
    
    public void PassTheIdToPurhase(Text textOfCharacter) {
        string characterName = textOfCharacter.text;
        string idOfCharacter;

        Purchaser purchasers = FindObjectOfType<Purchaser>();
        // Only one separator kind is replaced, and spaces win: "Big-Top Man" gives "big-top_man",
        // while "Sir-Bob" gives "sir_bob".
        if(characterName.Contains(" ")) {

            idOfCharacter = characterName.Replace(" ", "_").ToLower();
            purchasers.BuyProductID(idOfCharacter);
        }//if
        else if(characterName.Contains("-")) {
            idOfCharacter = characterName.Replace("-", "_").ToLower();
            purchasers.BuyProductID(idOfCharacter);
        }
        else {
            idOfCharacter =  characterName.ToLower();
            purchasers.BuyProductID(idOfCharacter);
        }
        
    }//PassTheIdToPurhase

}//class
