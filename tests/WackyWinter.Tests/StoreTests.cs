/*
 * Buys products through PurchaseProduct and Purchaser, where StandInStore.paid decides whether a
 * purchase succeeds. The tests check the unlocked character list, the save file and the product
 * receipts. They also drag the character selection and check the index it snaps to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// In-app purchases and the character selection.
public class StoreTests : GameTest
{
    [Fact]
    public void APaidPurchaseInGameWorldUnlocksTheShownCharacterOnce()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("CharacterSelected", 2);
        Run("click PurchaseProduct.PassTheIdToPurhase Samurai Drac");
        // While unpaid, the purchase fails and nothing is unlocked.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'samurai_drac'", log.ToString());
        Assert.Empty(GlobalControl.GCUnlockedCharacters);
        StandInStore.paid = true;
        // Once paid, buying the same character twice unlocks and saves it only once, and the
        // product holds a receipt.
        Run("click PurchaseProduct.PassTheIdToPurhase Samurai Drac", "click PurchaseProduct.PassTheIdToPurhase Samurai Drac");
        Assert.Equal(new List<string> { "Samurai Drac" }, GlobalControl.GCUnlockedCharacters);
        Assert.Equal(new List<string> { "Samurai Drac" }, SaveSystem.LoadPlayer().unlockedCharacters);
        Assert.True(Purchaser.m_StoreController.products.WithID("samurai_drac").hasReceipt);
    }

    [Fact]
    public void ANamesSpacesAndDashesBecomeUnderscoresOfTheLowerCaseId()
    {
        ToGameWorld();
        // Product ids are the lower-case names with spaces and dashes turned into underscores, as
        // in "Lil-Shinobi" becoming lil_shinobi. Santa matches no product, so BuyProductID refuses
        // it.
        Run("click MainMenuPanelController.PressStore", "click PurchaseProduct.PassTheIdToPurhase Samurai Drac",
            "click PurchaseProduct.PassTheIdToPurhase Lil-Shinobi", "click PurchaseProduct.PassTheIdToPurhase Edgelord",
            "click PurchaseProduct.PassTheIdToPurhase Santa");
        foreach (string id in new[] { "samurai_drac", "lil_shinobi", "edgelord" })
            Assert.Contains("Purchasing product asychronously: '" + id + "'", log.ToString());
        Assert.Contains("BuyProductID: FAIL. Not purchasing product", log.ToString());
    }

    [Fact]
    public void TheStoreSellsSixteenProductsAndItsStartUnlocksPaidCharacters()
    {
        // The product title given here is used to check the unlock name, which is the title
        // without its bracketed suffix.
        StandInStore.titles["the_ceo"] = "The CEO (Wacky Winter)";
        ToGameWorld();
        Assert.Equal(16, Purchaser.m_StoreController.products.all.Length);
        StandInStore.paid = true;
        // Buying in the store does not unlock at once. The unlock happens the next time the store
        // opens.
        Run("click MainMenuPanelController.PressStore", "click Purchaser.BuyProductID the_ceo");
        Assert.Empty(GlobalControl.GCUnlockedCharacters);
        // A second store visit leaves exactly one entry, so the unlock is not repeated.
        for (int visit = 0; visit < 2; visit++)
        {
            Run("click StoreController.OnBackButton", "click ChangeScene.Menu", "click MainMenuPanelController.PressStore", "wait 1");
            Assert.Equal(new List<string> { "The CEO" }, GlobalControl.GCUnlockedCharacters);
        }
        Run("click StoreController.OnBackButton", "wait 1");
        Assert.Equal("CharacterSelection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DraggingTheCharactersSnapsToOneAndRecordsIt()
    {
        ToGameWorld();
        Run("click MainMenuPanelController.PressStore", "click StoreController.OnBackButton", "wait 1");
        Assert.Equal(GameObject.Find("GameController").GetComponent<ScrollRectSnap>().prefab, Find<CharacterReward>().Characters);
        Transform characters = Find<SwipeForth>().transform;
        // A drag of -5 snaps to index 2 at x -1.6, and a drag of 5 snaps back to index 1 at x
        // -0.8, so each index step is 0.8.
        Run("drag -5", "wait 2");
        Assert.Equal(2, PlayerPrefs.GetInt("CharacterSelected"));
        Assert.Equal(-1.6f, characters.localPosition.x, 3);
        Run("drag 5", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterSelected"));
        Assert.Equal(-0.8f, characters.localPosition.x, 3);
    }
}
