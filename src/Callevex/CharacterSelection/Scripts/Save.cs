/*
 * Serializable record of highscore, currency and player name, written as JSON by SaveScript.
 */
using UnityEngine;

[System.Serializable]

public class Save 
{
    public int SavedHighscore;
    public int playerCurrency;
    public string PlayerName;

}
