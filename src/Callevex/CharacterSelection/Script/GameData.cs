/*
 * Holds a highscore and a Base64 text form of it, and shows the number in a UI Text;
 * GenerateNewData picks a new random value and refreshes the display.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class GameData : MonoBehaviour {

    public int highscore { get; set; }
    public string highscoreText { get; set; }

    [SerializeField] Text Texthighscore;
    [SerializeField] Text stringText;
  

    public void GenerateNewData()
    {
        // The int overload excludes the upper bound, so the value is 1 to 999.
        highscore = UnityEngine.Random.Range(1, 1000);
        highscoreText = Convert.ToBase64String(BitConverter.GetBytes(highscore));
        ShowData();
    }

    public void ShowData()
    {

        Texthighscore.text = highscore.ToString();
    }



 }
