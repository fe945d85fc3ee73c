/*
 * Serves animation entries configured in the inspector. The component stores itself in a static
 * field on Start and holds ControlAnimation groups, each with an array of InfoOneAnim entries.
 * Lookups and name lists use 1-based indices where 0 means "None". returnAnimation maps a group
 * and entry pair to the matching array slots. listAllAnim and listAllLocalAnim put "None" at
 * position 0, so a list position equals the index passed to the lookups. Whether an InfoOneAnim
 * counts as empty depends on its frame count and on its hidden tiling object.
 */
using UnityEngine;

public class SystemAnimation : MonoBehaviour {
    /// <summary>
    /// Set only in Start, so it stays null until this component has started.
    /// </summary>
    public static SystemAnimation use;
    public InfoOneAnim[] myAnimS;
    public ControlAnimation[] arrayAnimation = new ControlAnimation[1];
	// Use this for initialization
	void Start () {
        use = this;
        // Only a warning is logged; Start does nothing else with myAnimS.
        if (myAnimS == null||(myAnimS.Length < 1))
            Debug.LogWarning("Неопределен список анимаций");
	}
    public InfoOneAnim returnAnimation(int glIndex, int locIndex) {

        // Both indices are 1-based. For example, (2, 3) returns arrayAnimation[1].infoAnim[2], and
        // a locIndex of 0 (the "None" entry) falls through to null.
        if (locIndex > 0 && glIndex - 1 < arrayAnimation.Length && locIndex - 1 < arrayAnimation[glIndex - 1].infoAnim.Length)
            return arrayAnimation[glIndex - 1].infoAnim[locIndex - 1];
        return null;
    }
    public string[] listAllAnim { get {
           // Holds one extra slot for "None". With 3 groups the array has 4 entries, and group i
           // sits at position i+1, which matches glIndex in returnAnimation.
           string[] list = new string[arrayAnimation.Length +1];
           list[0] = "None";
           for (var i = 1; i < list.Length; i++)
           {
               list[i] = arrayAnimation[i - 1].storyboard;
           }
           return list;
       } }
    public string[] listAllLocalAnim(int index)
    {
        string[] list = null;
        // index is 1-based, as listAllAnim positions are, so index 1 reads arrayAnimation[0].
        int length = arrayAnimation[index - 1].infoAnim.Length;
        list = new string[length + 1];
        list[0] = "None";
        for (var i = 0; i < length; i++)
            list[i + 1] = arrayAnimation[index - 1].infoAnim[i].nameAnim;

        return list;
    }
}
[System.Serializable]
public class ControlAnimation
{   public string storyboard = "MyName";
    public Texture2D myTexAnim;
   public int countAnimation;
   public int countHeight; //для развертывания карты индексов вперед по высоте
   public float PixelWidth;
   public float PixelHeight;
   public InfoOneAnim[] infoAnim;
}
[System.Serializable]
public class InfoOneAnim {
    public string nameAnim;
   public int countLength;
   public int startIndex = 0;
   public int countWidthRow;
   [HideInInspector]
   public myOffset startOffset;
   [HideInInspector]
   public myTiling infoTiling;
   [HideInInspector]
   public int IndType = -1; //для какого направления анимация

   /// <summary>
   /// Defaults to 16 frames and 16 per row. Offset and tiling start at zero, so isEmpty stays true
   /// until infoTiling gets non-zero values.
   /// </summary>
   public InfoOneAnim(string name)
   {
       countLength = 16;
       countWidthRow = 16;
       nameAnim = name;
       startIndex = 0;
       startOffset = new myOffset(0,0);
       infoTiling = new myTiling(0, 0);
   }
   public InfoOneAnim()
   {
 
   }
   public bool isEmpty { get {
 
       // For example, countLength 16 with infoTiling (0, 1) still counts as empty.
       if (countLength <= 0 || infoTiling.x_ == 0 || infoTiling.y_== 0)
           return true;
       else
           return false;
       } }
   /// <summary>
   /// Only the count, name, start index and row width are cleared; offset and tiling keep their
   /// values, and isEmpty becomes true through countLength 0.
   /// </summary>
   public void toEmpty()
   {
       countLength = 0;
       nameAnim = string.Empty;
       startIndex = 0;
       countWidthRow = 0;
   }
   public void DebugInfo()
   {
       Debug.Log("Name "+nameAnim + " Length " + countLength + " Index " + startIndex + " countRow " + countWidthRow+" X= "+startOffset.x_+" Y= "+startOffset.y_);
   }
}
[System.Serializable]
public class myTiling{
   public float x_;
   public float y_;
   public myTiling(float x,float y)
   {
       x_ = x;
       y_ = y;
   }
}
[System.Serializable]
public class myOffset{
   public float x_;
   public float y_;
   public myOffset(float x, float y)
   {
       x_ = x;
       y_ = y;
   }
}
