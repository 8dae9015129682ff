using UnityEngine;

//the phone's back button, by the state the menus set: 2 settings, 3 game over, 4 pause
public class AndroidBack : MonoBehaviour
{
    public int state;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MainMenuPanelController menu = GetComponent<MainMenuPanelController>();
            if (state == 2)
            {
                menu.OnSettings();
            }
            else if (state == 3)
            {
                menu.GoHome();
            }
            else if (state == 4)
            {
                menu.OnResume();
            }
            state = 0;
        }
    }
}
