/*
 * Plain holder of four public integer fields, one for each named corner.
 */
using UnityEngine;

public class RectIndex  {

    public  int LeftUp;
    public int RightUp;
    public int DownRight;
    public int DownLeft;
}
