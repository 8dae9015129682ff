/*
 * Turns a character's displayed name into a lowercase product id and passes it to a Purchaser, and
 * asks a scene Purchaser to buy "no_ads" unless GlobalControl records it as bought.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CalltheFunction : MonoBehaviour
{
	public Text characterName;

    string idOfCharacter;

    ScrollRectSnap sr = new ScrollRectSnap();
    Purchaser purchaser = new Purchaser(); 

    public void printName() {
        
    } //printname
	
	public void ChooseFunctionToCall(Text nameOfCharacter) {
		
		string characterName = nameOfCharacter.text;
		// Spaces become underscores, so "Swedish Man" gives "swedish_man"; other names are only
		// lowercased.
		if (characterName.Contains(" "))
		{
		
		idOfCharacter =  characterName.Replace(" ", "_").ToLower();
		purchaser.PassIdToBuy(idOfCharacter);
		
		//send the id to the purechase 
		
		}
		else 
		{
		idOfCharacter =  characterName.ToLower();
		purchaser.PassIdToBuy(idOfCharacter);
		}


    }//ChooseFunctionToCall
	
	 public void PassRemoveAdId() {
		 
		 if(GlobalControl.hasbroughtAdRemove == false)
		 {
			Purchaser purchasers = FindObjectOfType<Purchaser>();
			string removeAd = "no_ads";
			purchasers.BuyProductID(removeAd);
		 }

    }//PassRemoveAdId


}
