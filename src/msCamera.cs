/*
 * Holds the game's cameras in static fields so other code can toggle them and convert between
 * screen and world coordinates. Each group (game view, in-game GUI, main menu, shop) has a setter
 * that must be called first: the state properties and ray helpers dereference the stored
 * references directly. The UICamera components are enabled and disabled together with their
 * cameras, so input follows visibility.
 */
using UnityEngine;
public static class msCamera {

   
    #region "Главная камера игры"
    static Camera GameControl;
    static GameObject GameControlObject;
    public static Camera SetGameControl
    {
        set { GameControl = value; GameControlObject = value.gameObject; }
    }
    public static bool StateGameControl
    {
        // Toggles both the camera component and its GameObject.
        set { GameControl.enabled = value; GameControlObject.active = value; }
        
    }
    #endregion
    #region "Игровое меню"


    //Игровое GUI
    static Camera GUIGame;
    static UICamera InputGUIGame;

    public static void SetGameGUI(Camera mCam,UICamera uiCam)
    {
        InputGUIGame = uiCam;
        GUIGame = mCam;
    }
    public static Vector3 WorldPoint(Vector3 position)
    {
       // These conversions use the in-game GUI camera, not the game view camera.
       return GUIGame.ScreenToWorldPoint(position);
    }
    public static Vector3 ScreenPoint(Vector3 position)
    {
       return GUIGame.WorldToScreenPoint(position);
    }
    public static Ray GetRay(Vector3 position)
    {
        return GUIGame.ScreenPointToRay(position);
    }
    public static bool StateGameGUI
    {
        get { return GUIGame.enabled; }
        // Input through the UICamera is toggled together with rendering.
        set {GUIGame.enabled = value; InputGUIGame.enabled = value; }
    }
    
    #endregion

    //Основное Главное GUI

    static Camera GUIMainMenu;
    static Camera GUIBackgroundMainMenu;
    static UICamera InputGUIMainMenu;
	public static void SetMainMenuGUI(Camera mCam,Camera mCamBack,UICamera uiCam)
    {
        InputGUIMainMenu = uiCam;
        GUIMainMenu = mCam;
        GUIBackgroundMainMenu = mCamBack;
    }
    public static bool StateMainMenuGUI
    {
        set {
            InputGUIMainMenu.enabled = value;
            GUIMainMenu.enabled = value;
            GUIBackgroundMainMenu.enabled = value; }
    }

    static Camera ShopGUI;
    static GameObject ShopGUIObject;
    public static Transform transformShop;
    public static Camera SetShop
    {

        set { ShopGUI = value; ShopGUIObject = value.gameObject; transformShop = value.transform; }
    }
    public static Ray GetRayShop(Vector3 position)
    {
        return ShopGUI.ScreenPointToRay(position);
    }
    public static bool ActiveShop
    {
        // Reports the shop camera object's active flag, not the camera component's enabled state.
        get { return ShopGUIObject.active;}
    }
    static SpringPosition linkUICamera = null;
    public static bool StateUIShopCamera { 
        set {

            // The SpringPosition is looked up lazily, and the lookup is retried on each set while
            // none has been found.
            if (linkUICamera == null)
            {
                linkUICamera = ShopGUIObject.GetComponent<SpringPosition>();
            }
            if (linkUICamera)
            {
                   
                linkUICamera.enabled = value;
            }
        }
    
    }
    
}
