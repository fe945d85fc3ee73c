/*
 * Plays a sprite-sheet animation by stepping the main texture offset of the renderer's material
 * one cell per frame delay, in an endless loop started each time the component is enabled. The
 * delay comes from Speed through the mySpeed setter, and CellRow and Length set the horizontal and
 * vertical step sizes.
 */
using System.Collections;
using UnityEngine;

public class AnimStart : MonoBehaviour {
 
        public int mySpeed
        {
            get { return Speed; }
            set
            {
            // Ignores non-positive values; Speed 24 gives a frame delay of about 0.042 s.
            if (value > 0)
            {
                Speed = value; 
                speedAnim = 1f / Speed;
            } 
            }
        }
        float speedAnim = 0.05f;
        public Vector2 startOffset;
    public int Speed = 24;
    public int CellRow = 4;
    public int Length = 8;
        Material myMat;
        void OnEnable()
        {
            StartCoroutine(myAnimation());
        }
        public Renderer myRend { get { return renderer; } }
   
    IEnumerator myAnimation() {
        // Re-runs the setter so an inspector-set Speed takes effect; a Speed of zero or less
        // leaves the 0.05 s default delay.
        mySpeed = Speed;

        Vector2 offset = Vector2.zero;

        float ofX = startOffset.x;
        // With CellRow 4 and Length 8, tilY is 0.5 and tilX below is 0.25.
        float tilY = CellRow * 1.0f / Length;
        float ofY = startOffset.y;
        float tilX = 1.0f / CellRow;
        offset.y = ofY;
        myMat = myRend.material;
        myMat.SetTextureOffset("_MainTex", offset);
        while (true)
        {
            int t = 0;
            int i=0;
            offset.x =- tilX;
            offset.y = ofY;
         while (i < Length)
        {
            yield return new WaitForSeconds(speedAnim);
            offset.x += tilX;
            if (t < CellRow)
                t++; 
            else {
            offset.y -= tilY;
            offset.x = ofX;
            t = 0; 
            }
            i++;
            myMat.SetTextureOffset("_MainTex", offset);
        } 
        }
    }
}
