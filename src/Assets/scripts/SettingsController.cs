/*
 * Drives the settings screen by keeping the sound, music, notification and ad-removal buttons in
 * line with the shared GlobalControl state and flipping that state when buttons are pressed. It
 * also opens external pages, a prefilled support mail, the credits or the game scene. Each sound
 * toggle first changes its GlobalControl flag, then redraws the button from it, saves with
 * GlobalSave and notifies the scene's SoundController, so the sprite helpers must run after the
 * flag changes. Awake draws the initial sound and ad-removal sprites, and Start sets the
 * notification sprite that NotificatioButtonSwitch later reads to choose the next state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class SettingsController : MonoBehaviour
{
    private Animation presedAnimation;
    public Text totalPresentCountText;
    public Sprite sfxOnButton;
    public Sprite sfxMutebutton;
    public Sprite bGOnButton;
    public Sprite bGMuteButton;
    public Image SfxButton;
    public Image bGButton;
    public Button adRemoveButton;
    public Sprite purchased;
    public GameObject purchaserPopup;
    public Sprite notificationOff;
    public Sprite notificationOn;
    public Button notificationOnButton;

    /// <summary>
    /// Runs before the first frame, so these buttons already match the saved flags when the screen
    /// first draws.
    /// </summary>
    void Awake()
    {
        ChangeBGButtonImage();
        ChangeSFXButtonImage();
        RemoveAds();
    }

    // Use this for initialization
    void Start()
    {
        presedAnimation = gameObject.GetComponent<Animation>();
        
        // The button is optional. When it is set, its sprite must mirror GCPushNotificationCheck,
        // because the switch reads the sprite and not the flag.
        if (notificationOnButton != null)
        {
            if (!GlobalControl.GCPushNotificationCheck)
            {
                notificationOnButton.image.sprite = notificationOff;
            }
            else
            {
                notificationOnButton.image.sprite = notificationOn;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Refreshes the present count every frame on any scene other than GameWorld.
        if (SceneManager.GetActiveScene().name != "GameWorld")
            totalPresentCountText.text = "" + GlobalControl.GCpresents;
    }

    public void OnBackButton()
    {
        string placementId = "fullscreen";
        ShowOptions options = new ShowOptions();

        // Players who bought ad removal skip the ad. Otherwise a fullscreen ad plays only if it is
        // ready, and the scene load follows right away in either case.
        if (!GlobalControl.hasbroughtAdRemove)
        {
            if (Advertisement.IsReady(placementId))
            {
                Advertisement.Show(placementId, options);
            }
        }
        SceneManager.LoadScene("GameWorld");
    }

    public void OpenDiscordLink()
    {
        Application.OpenURL("https://discordapp.com/invite/example");
    }
    public void OpenFacebookLink()
    {
        Application.OpenURL("https://www.facebook.com/PellaLor");
    }
    public void OpenTwitterLink()
    {
        Application.OpenURL("https://twitter.com/pellalor");
    }
    public void OpenInstagramLink()
    {
        Application.OpenURL("https://www.instagram.com/motion.miracles/?hl=en");
    }

    public void RestorePurchases()
    {
        FindObjectOfType<Purchaser>().RestorePurchases();
    }

    /// <summary>
    /// Only swaps the button to the purchased sprite and hides no ads by itself.
    /// </summary>
    public void RemoveAds()
    {
        if (GlobalControl.hasbroughtAdRemove)
        {
            adRemoveButton.image.sprite = purchased;
        }
    }

    public void AlreadyPurchasedPopupEnable()
    {
        if (GlobalControl.hasbroughtAdRemove)
        {
            purchaserPopup.SetActive(true);
        }
    }

    public void AlreadyPurchasedPopupDisable()
    {
        purchaserPopup.SetActive(false);
    }

    /// <summary>
    /// Needs a SoundController in the scene, since the result of FindObjectOfType is used without a
    /// null check.
    /// </summary>
    public void OnMusic()
    {
        if (GlobalControl.sfxMute == false)
        {
            GlobalControl.sfxMute = true;
            ChangeSFXButtonImage();
            GlobalControl.GlobalSave();
            SoundController soundController = FindObjectOfType<SoundController>();
            soundController.MuteSFXSound();
        }
        else if (GlobalControl.sfxMute == true)
        {
            GlobalControl.sfxMute = false;
            ChangeSFXButtonImage();
            GlobalControl.GlobalSave();
            SoundController soundController = FindObjectOfType<SoundController>();
            soundController.MuteSFXSound();
        }
    }

    public void OnSounds()
    {
        if (GlobalControl.bgMute == false)
        {
            GlobalControl.bgMute = true;
            ChangeBGButtonImage();
            GlobalControl.GlobalSave();
            SoundController soundController = FindObjectOfType<SoundController>();
            soundController.MuteBGMusic();
        }
        else if (GlobalControl.bgMute == true)
        {
            GlobalControl.bgMute = false;
            ChangeBGButtonImage();
            GlobalControl.GlobalSave();
            SoundController soundController = FindObjectOfType<SoundController>();
            soundController.MuteBGMusic();
        }
    }

    public void OnCreditsOpen()
    {
        SceneManager.LoadScene("CreditsScreen");
    }
    
    public void EmailUs()
    {
        string email = "support@pellalor.example";
	string subject = MyEscapeURL("Whacky Winter Feedback");
        // The body carries the device model and OS between separator lines so that each support
        // mail arrives with that context.
        string body = MyEscapeURL("Please describe your issue  below: \n\n\n\n__________________________________________________________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n__________________________________________________________");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void NotificatioButtonSwitch()
    {
        // The current sprite decides the direction, and only switching off clears pending local
        // notifications.
        if (notificationOnButton.image.sprite == notificationOn)
        {
            GlobalControl.GCPushNotificationCheck = false;
            notificationOnButton.image.sprite = notificationOff;
            LocalNotification.ClearNotifications();
        }
        else
        {
            GlobalControl.GCPushNotificationCheck = true;
            notificationOnButton.image.sprite = notificationOn;
        }

    }

    public void ChangeSFXButtonImage()
    {
        if (GlobalControl.sfxMute == false)
        {
            SfxButton.sprite = sfxOnButton;
        }
        else
        {
            SfxButton.sprite = sfxMutebutton;
        }
    }

    public void ChangeBGButtonImage()
    {
        if (GlobalControl.bgMute == false)
        {
            bGButton.sprite = bGOnButton;
        }
        else
        {
            bGButton.sprite = bGMuteButton;
        }
    }
}
