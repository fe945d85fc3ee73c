/*
 * Holds the text for warning popups: seven localized messages loaded from LangXML when the class
 * is first used. Speak copies the numbered one into CurMessage for the Attention window to show.
 */
using UnityEngine;

public class clsMessage
{
    public static string CurMessage;

    #region экземпляры окна предупреждений
    static string m1 = LangXML.Label(196);
    static string m2 = LangXML.Label(197);
    static string m3 = LangXML.Label(198);
    static string m4 = LangXML.Label(199);
    static string m5 = LangXML.Label(200);
    static string m6 = LangXML.Label(32);
    static string m7 = LangXML.Label(1123);
    #endregion

    #region берет из них CurMessage
    internal static void Speak(int numMessage)
    {
        switch (numMessage)
        {
            case 1:
                CurMessage = m1;
                break;
            case 2:
                CurMessage = m2;
                break;
            case 3:
                CurMessage = m3;
                break;
            case 4:
                CurMessage = m4;
                break;
            case 5:
                CurMessage = m5;
                break;
            case 6:
                CurMessage = m6;
                break;
            case 7:
                CurMessage = m7;
                break;
            default:
                Debug.LogError("LannoNia расширь болтовню");
                break;
        }
        // Runs for every number, including unknown ones, which only log an error and keep the
        // previous CurMessage; it records the open window so closing the popup returns there.
        ScrMainMenu_GUI.oldWindow = ScrMainMenu_GUI.curWindow;
    }
    #endregion
}
