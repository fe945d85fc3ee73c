/*
 * Builds, for each level, a grid of Points whose Status marks every cell as green (-1) or red
 * (-2), and answers queries on that grid. LoadLevelValues sets the level's bounds, allocates the
 * point arrays and passes the level number to StaticValues.AddGreenPoints and AddRedPoints.
 * CreateMyMatrix then derives each Status from the _MatrixCell cells, and InsertGreenAndRedPoints
 * applies the fixed green, bridge and red overrides. IsGreen, GetFreePosition and GetTable read
 * arPoints with Height and Weight, so they depend on LoadLevelValues having run. OpenDoorLoc4
 * later adds green points and reapplies the overrides.
 */
using UnityEngine;

public class MyMatrix : MonoBehaviour
{
    /// <summary>
    /// A grid cell: Status is -1 for green and -2 for red, as read by IsGreen, and myPos is the
    /// cell's world position.
    /// </summary>
    public class Point
    {
        public int Status;
        public Vector3 myPos;
        public Point(int Status, Vector3 myPos)
        {
            this.Status = Status;
            this.myPos = myPos;
        }
    }
    /// <summary>
    /// A bridge entry: the cell at myPos becomes green, and if newPos is not Vector3.zero the cell
    /// is moved to newPos.
    /// </summary>
    public class PointChangePlace
    {
        public Vector3 myPos;
        public Vector3 newPos;
        public PointChangePlace(Vector3 myPos, Vector3 newPos)
        {
            this.myPos = myPos;
            this.newPos = newPos;
        }
    }
    public static int OstXMin;
    public static int OstXMax;
    public static int MinZ;
    public static int MaxZ;
    public static int Weight;
    public static int Height;
    public static Point[] arConstGreenPoints;
    public static Point[] arConstRedPoints;
    public static PointChangePlace[] arGreenPointsBridge;
    public static Point[,] arPoints;

    /// <summary>
    /// Returns a new grid of new Point objects with the same Status and position, so callers can
    /// change their copy without touching arPoints.
    /// </summary>
    internal static Point[,] GetTable()
    {
        Point[,] _arPoints = new Point[Height, Weight];
        Point myA;
        for (int i = 0; i < Height; i++)
        {
            for (int j = 0; j < Weight; j++)
            {
                myA = arPoints[i, j];

                _arPoints[i, j] = new Point(myA.Status, myA.myPos);
            }
        }
        return _arPoints;
    }

    /// <summary>
    /// Инициализация входных значений, Очен плохая реализация, нужно делать динамически, к сожалению времени нет, чтобы переписать
    /// </summary>
    /// <param name="NumLevel">Level</param>
    public static void LoadLevelValues(int NumLevel)
    {
        // The override arrays are cleared first. A level that does not allocate one, such as level
        // 2 for all three, then skips it in InsertGreenAndRedPoints instead of reusing the
        // previous level's points.
        arConstGreenPoints = null;
        arConstRedPoints = null;
        arGreenPointsBridge = null;
        switch (NumLevel)//уровень
        {
            case 1:
                OstXMin = 18;
                OstXMax = 69;
                MinZ = 2900;
                MaxZ = 7900;
                // For level 1, Weight is 69 - 18 + 1 = 52 columns and Height is (7900 - 2900) /
                // 100 = 50 rows. Levels 2, 3 and 4 give 54 by 63, 63 by 58 and 64 by 62 as Weight
                // by Height.
                Weight = OstXMax - OstXMin + 1;
                Height = (MaxZ - MinZ) / 100;
                MyMatrix.arPoints = new MyMatrix.Point[Height, Weight];
                //Зеленые точки
                MyMatrix.arConstGreenPoints = new MyMatrix.Point[18];
                //Красные точки
                MyMatrix.arConstRedPoints = new MyMatrix.Point[28];
                //доп мосты
                MyMatrix.arGreenPointsBridge = new MyMatrix.PointChangePlace[13];
                //поставить в уровне
                StaticValues.vecCarPlace = new Vector3(974, 0, 688);
                StaticValues.vecForest = new Vector3(970, 0, 720);
                StaticValues.vecForestNumbers = new Vector3(978, 2.5f, 721);
                break;

            case 2:
                OstXMin = 13;
                OstXMax = 66;
                MinZ = 2900;
                MaxZ = 9200;
                Weight = OstXMax - OstXMin + 1;
                Height = (MaxZ - MinZ) / 100;
                MyMatrix.arPoints = new MyMatrix.Point[Height, Weight];
                //поставить в уровне
                StaticValues.vecCarPlace = new Vector3(978, 0, 684);
                StaticValues.vecForest = new Vector3(982, 0, 670);
                StaticValues.vecForestNumbers = new Vector3(985, 2.5f, 671);
                break;

            case 3:
                OstXMin = 14;
                OstXMax = 76;
                MinZ = 3700;
                MaxZ = 9500;
                Weight = OstXMax - OstXMin + 1;
                Height = (MaxZ - MinZ) / 100;
                MyMatrix.arPoints = new MyMatrix.Point[Height, Weight];
                //зеленые точки
                MyMatrix.arConstGreenPoints = new MyMatrix.Point[21];
                MyMatrix.arGreenPointsBridge = new MyMatrix.PointChangePlace[36];
                //поставить в уровне
                StaticValues.vecForest = new Vector3(964, 0, 713);
                break;
            case 4:
                OstXMin = 10;
                OstXMax = 73;
                MinZ = 2900;
                MaxZ = 9100;
                Weight = OstXMax - OstXMin + 1;
                Height = (MaxZ - MinZ) / 100;
                MyMatrix.arPoints = new MyMatrix.Point[Height, Weight];
                //зеленые точки
                MyMatrix.arConstGreenPoints = new MyMatrix.Point[7];
                MyMatrix.arConstRedPoints = new MyMatrix.Point[2];
                MyMatrix.arGreenPointsBridge = new MyMatrix.PointChangePlace[14];
                //поставить в уровне
                StaticValues.vecForest = new Vector3(979, 0, 669);
                break;
            // An unknown level only logs an error. The bounds and arPoints from the previous call
            // stay, and the calls below still run.
            default:
                Debug.LogError("BrameRoMessage Неизвестный уровень !" + NumLevel + "!");
                break;
        }
        StaticValues.AddGreenPoints(NumLevel);
        StaticValues.AddRedPoints(NumLevel);
        CreateMyMatrix();
    }

    public static void OpenDoorLoc4()
    {
        // The points are appended only while the first door cell is not green, so once it is green
        // a repeated call does not append them again. It reads arConstGreenPoints.Length, which
        // levels 1, 3 and 4 allocate in LoadLevelValues.
        if (!IsGreen(new Vector3(1001, 0, 693)))
        {
            int _Length = MyMatrix.arConstGreenPoints.Length;
            Point[] ar = new Point[_Length + 8];
            for (int i = 0; i < _Length; i++)
            {
                ar[i] = MyMatrix.arConstGreenPoints[i];
            }
            // InsertGreenAndRedPoints reads only myPos of these points; their -1 Status is not
            // used there.
            ar[_Length] = new Point(-1, new Vector3(1001, 0, 693));
            ar[_Length + 1] = new Point(-1, new Vector3(1002, 0, 693));
            ar[_Length + 2] = new Point(-1, new Vector3(1003, 0, 693));
            ar[_Length + 3] = new Point(-1, new Vector3(1004, 0, 693));
            ar[_Length + 4] = new Point(-1, new Vector3(1000, 0, 692));
            ar[_Length + 5] = new Point(-1, new Vector3(1001, 0, 692));
            ar[_Length + 6] = new Point(-1, new Vector3(1002, 0, 692));
            ar[_Length + 7] = new Point(-1, new Vector3(1003, 0, 692));
            MyMatrix.arConstGreenPoints = ar;
            InsertGreenAndRedPoints();
        }
    }

    private static void CreateMyMatrix()
    {
        int index = 0;
        int z = 0;
        int CurStatus;
        Vector3 pos;
        for (int i = 0; i < Height; i++)
        {
            // The code reads _MatrixCell.mC as rows of 100 cells. A row starts at MinZ + OstXMin +
            // 100 * z, so index - 100, index - 101 and index - 1 are the cells above, above-left
            // and left. For level 1 the first row starts at 2918 and the second at 3018.
            index = MinZ + OstXMin + 100 * z;
            for (int j = 0; j < Weight; j++)
            {
                // A cell that is not Free becomes green (-1). A Free cell is red (-2) unless one
                // of its three earlier neighbours is not Free.
                if (!_MatrixCell.mC[index].Free)
                    CurStatus = -1;
                else CurStatus = -2;

                // Positions are taken at y = 0 and shifted half a unit in -x and +z from the cell
                // centre. The override lists and IsGreen compare against these exact positions.
                pos = _MatrixCell.GetCentr(index);
                pos.y = 0;
                pos.x -= 0.5f;
                pos.z += 0.5f;
                if (CurStatus == -2)
                {
                    // The i and j checks keep the first row and the first column from reading
                    // neighbours outside the level bounds.
                    if (i - 1 > -1 && !_MatrixCell.mC[index - 100].Free)
                    {
                        CurStatus = -1;
                    }
                    else if (i - 1 > -1 && j - 1 > -1 && !_MatrixCell.mC[index - 101].Free)
                    {
                        CurStatus = -1;
                    }
                    else if (j - 1 > -1 && !_MatrixCell.mC[index - 1].Free)
                    {
                        CurStatus = -1;
                    }
                }
                MyMatrix.arPoints[i, j] = new Point(CurStatus, pos);
                index++;
            }
            z++;
        }
        InsertGreenAndRedPoints();
    }

    /// <summary>
    /// For every cell, green points and bridges set Status to -1 and red points then set -2, so a
    /// position listed as both green and red ends up red. Null arrays and null entries are skipped.
    /// Once a bridge moves a cell to newPos, later red points and IsGreen must match newPos, not
    /// the old position.
    /// </summary>
    private static void InsertGreenAndRedPoints()
    {
        for (int i = 0; i < Height; i++)
        {
            for (int j = 0; j < Weight; j++)
            {
                if (MyMatrix.arConstGreenPoints != null)
                {
                    for (int k = 0; k < MyMatrix.arConstGreenPoints.Length; k++)
                    {
                        if (MyMatrix.arConstGreenPoints[k] != null)
                        {
                            if (arPoints[i, j].myPos == MyMatrix.arConstGreenPoints[k].myPos)
                            {
                                arPoints[i, j].Status = -1;
                            }
                        }
                    }
                }
                if (MyMatrix.arGreenPointsBridge != null)
                {
                    for (int k = 0; k < MyMatrix.arGreenPointsBridge.Length; k++)
                    {
                        if (MyMatrix.arGreenPointsBridge[k] != null)
                        {
                            if (arPoints[i, j].myPos == MyMatrix.arGreenPointsBridge[k].myPos)
                            {
                                arPoints[i, j].Status = -1;
                                if (MyMatrix.arGreenPointsBridge[k].newPos != Vector3.zero)
                                {
                                    arPoints[i, j].myPos = MyMatrix.arGreenPointsBridge[k].newPos;
                                }
                            }
                        }
                    }
                }
                if (MyMatrix.arConstRedPoints != null)
                {
                    for (int k = 0; k < MyMatrix.arConstRedPoints.Length; k++)
                    {
                        if (MyMatrix.arConstRedPoints[k] != null)
                        {
                            if (arPoints[i, j].myPos == MyMatrix.arConstRedPoints[k].myPos)
                            {
                                arPoints[i, j].Status = -2;
                            }
                        }
                    }
                }
            }
        }
    }

    internal static bool IsGreen(Vector3 Pos)
    {
        // Scans the whole grid in order; the first cell at Pos decides, and a position found in no
        // cell counts as not green.
        for (int i = 0; i < Height; i++)
        {
            for (int j = 0; j < Weight; j++)
            {
                if (arPoints[i, j].myPos == Pos)
                {
                    if (arPoints[i, j].Status != -2)
                        return true;

                    else
                        return false;
                }
            }
        }
        return false;
    }

    public static Vector3 GetFreePosition()//получить случайную свободную позицию
    {
        Vector3 resVec = Vector3.zero;
        int _x, _z;
        // Up to 20 random cells are tried. The int Random.Range excludes its upper bound, so the
        // indices stay inside the grid.
        for (int i = 0; i < 20; i++)
        {
            _x = Random.Range(0, MyMatrix.Height);
            _z = Random.Range(0, MyMatrix.Weight);
            if (MyMatrix.arPoints[_x, _z].Status != -2)
            {
                resVec = MyMatrix.arPoints[_x, _z].myPos;
                break;
            }

        }

        // The car place from StaticValues is returned instead when every try hits a red cell, or
        // when the chosen green cell sits at Vector3.zero.
        if (resVec == Vector3.zero)
        {
            resVec = StaticValues.vecCarPlace;
        }
        return resVec;
    }
}
