/*
 * Ends the game by setting Global.DoNotRun, showing the cursor and writing the ending's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMasterScript : MonoBehaviour
{
    public Text endText;


    public void EndGame(Global.enumEndGame ending)
    {
        Global.DoNotRun = true;
        Cursor.visible = true;
        endText.text = ending.ToString();
    }
}
