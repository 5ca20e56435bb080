/*
 * Draws the start screen: two empty-label buttons, skinned by style and style2, each loading
 * level1 when clicked.
 */
using UnityEngine;

[System.Serializable]
public class title : MonoBehaviour
{
    public GUIStyle style;
    public GUIStyle style2;
    // Use this for initialization
    public virtual void Start()
    {

    }

    public virtual void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        StartPrompt();
        GUILayout.EndArea();
    }

    // shows the start screen
    public virtual void StartPrompt()
    {
        int sizeX = 400;
        int sizeY = 400;

        // Halving uses integer division before the float conversion.
        float dX = Screen.width / 2;
        float dY = Screen.height / 2;

        int btnXoffset = sizeX / 2;
        int btnYoffset = sizeY / 2;
        
        GUI.BeginGroup(new Rect(dX - btnXoffset, dY - btnYoffset, sizeX, sizeY));

        int w = 200;
        int h = 80;
        
        GUI.skin.button = style;
        // Inside the 400-square group this rect starts at (100, 187), since (h / 2) / 3 is 40 / 3
        // = 13 in integers.
        if (GUI.Button(new Rect(btnXoffset - (w / 2), btnYoffset-(h/2)/3, w, h), string.Empty))
        {
            Application.LoadLevel("level1");
        }

        GUI.skin.button = style2;
        // Spans the full group width at y = 200 - 40 + 110 = 270.
        if (GUI.Button(new Rect(btnXoffset - (sizeX / 2), btnYoffset - (h / 2) + 110, sizeX, h), string.Empty))
        {
            Application.LoadLevel("level1");
        }

        GUI.EndGroup();
    }

}
