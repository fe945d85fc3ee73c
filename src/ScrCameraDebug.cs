/*
 * Provides debug tools for the scene. Each frame, Update lets Tab toggle debug mode and Space
 * toggle the DragCamera component; in debug mode F2 switches Time.timeScale between 10 and 1 and
 * WASD pans the main camera. OnGUI, also only in debug mode, draws buttons that call StaticMethods
 * triggers, log counts of tagged objects, draw the MyMatrix grid, mark tent entries and send a man
 * to fixed test positions. Markers tagged Debug are destroyed before each redraw, and TimeStop
 * freezes time until the TimeOn button restores it.
 */
using UnityEngine;


public class ScrCameraDebug : MonoBehaviour {

    #region data
    /// <summary>
    /// Public and static, so every instance shares one debug mode.
    /// </summary>
    public static bool bScrOn = false;
    /// <summary>
    /// The camera moves 30 world units per second; at 60 frames per second one frame moves it 0.5
    /// on both x and z.
    /// </summary>
    float speed = 5f * 6;
    GameObject go2;
    /// <summary>
    /// While this is not Vector3.zero, the camera is pinned to it each frame; any movement key
    /// clears it.
    /// </summary>
    Vector3 HoldPosCamera = Vector3.zero;
    Transform transCamera;
    static bool bTimeStop = false;
    [SerializeField]
    private DragCamera myC;
    public static string NameCurPlayes = string.Empty;
    #endregion

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Tab))
        {
            if (bScrOn)
            {
                bScrOn = false;
            }
            else
            {
                bScrOn = true;
            }
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            StateDragCamera = !StateDragCamera;
            MessageControl.Show("Состояние скрипта для работы с камерой изменено на " + StateDragCamera, 1.5f);
        }
        if (bScrOn)
        {
            if (Input.GetKeyUp(KeyCode.F2))
            {
                // Any scale other than 10 becomes 10, so pressing F2 after TimeStop has set 0
                // speeds time up rather than resuming at 1.
                if (Time.timeScale != 10) Time.timeScale = 10;
                else Time.timeScale = 1;
            }

            if (GameObject.FindGameObjectWithTag("MainCamera") != null)
            {
                // The main camera's transform is looked up once and cached, but the tag search
                // above still runs every frame.
                if (transCamera == null) transCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;

                // Each key moves x and z together: D is +x -z, A is -x +z, W is +x +z and S is -x
                // -z. The four keys therefore move along the diagonals of the world axes.
                if (Input.GetKey(KeyCode.D))
                {
                    HoldPosCamera = Vector3.zero;
                    transCamera.position = new Vector3(transCamera.position.x + speed * Time.deltaTime,
                   transCamera.position.y,
                    transCamera.position.z - speed * Time.deltaTime);
                }
                if (Input.GetKey(KeyCode.A))
                {
                    HoldPosCamera = Vector3.zero;
                    transCamera.position = new Vector3(transCamera.position.x - speed * Time.deltaTime,
               transCamera.position.y,
                transCamera.position.z + speed * Time.deltaTime);
                }
                if (Input.GetKey(KeyCode.W))
                {
                    HoldPosCamera = Vector3.zero;
                    transCamera.position = new Vector3(transCamera.position.x + speed * Time.deltaTime,
               transCamera.position.y,
                transCamera.position.z + speed * Time.deltaTime);
                }
                if (Input.GetKey(KeyCode.S))
                {
                    HoldPosCamera = Vector3.zero;
                    transCamera.position = new Vector3(transCamera.position.x + -speed * Time.deltaTime,
               transCamera.position.y,
                transCamera.position.z + -speed * Time.deltaTime);
                }
                if (Input.GetKey(KeyCode.H))
                {
                }
                // This runs after the movement keys, and each key clears the held position, so it
                // pins the camera only in frames where no movement key is down.
                if (HoldPosCamera != Vector3.zero)
                {
                    transCamera.position = HoldPosCamera;
                }
            }
        }
    }

    /// <summary>
    /// Creates a cylinder primitive and then instantiates a copy at pos, so two cylinders tagged
    /// Debug result: the uncoloured 0.03-scaled original and the coloured copy at pos.
    /// </summary>
    public static void CreateCil(Vector3 pos, Color col)
    {
        GameObject CurNewGo = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        CurNewGo.tag = "Debug";
        CurNewGo.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        GameObject go = (GameObject)Instantiate(CurNewGo, pos, Quaternion.identity);
        go.renderer.material.color = col;
    }
    /// <summary>
    /// Does the same as the two-argument overload, and also renames the copy to nam through its
    /// renderer.
    /// </summary>
    public static void CreateCil(Vector3 pos, Color col,string nam)
    {
        GameObject CurNewGo = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        CurNewGo.tag = "Debug";
        CurNewGo.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        GameObject go = (GameObject)Instantiate(CurNewGo, pos, Quaternion.identity);
        go.renderer.material.color = col;
        go.renderer.name = nam;
    }
    private void OnGUI()
    {
        if (bScrOn)
        {

            // Shows ActPuzzles or DeActPuzzles depending on StaticValues.PuzzlesOn, so the button
            // always offers the opposite state.
            if (!StaticValues.PuzzlesOn)
            {
                if (GUI.Button(new Rect(10, 300, 70, 30), "ActPuzzles"))
                {
                    StaticMethods.ActivatedPuzzles();
                }
            }
            else
            {
                if (GUI.Button(new Rect(10, 300, 70, 30), "DeActPuzzles"))
                {
                    StaticMethods.DeActivatedPuzzles();
                }
            }
            if (GUI.Button(new Rect(250, 0, 70, 30), "Reverse"))
            {
                
            }

            if (GUI.Button(new Rect(350, 0, 70, 30), "ActivRadio"))
            {
                StaticMethods.ActivRadioRepair();
            }
            if (GUI.Button(new Rect(450, 0, 120, 30), "ActivComics1"))
            {
                StaticMethods.ActivComics(false);
            }
            if (GUI.Button(new Rect(580, 0, 120, 30), "ActivComics2"))
            {
                StaticMethods.ActivComics(true);
            }
            if (GUI.Button(new Rect(700, 0, 120, 30), "ActivObelisk"))
            {
                StaticMethods.ActivObelisk();
            }

            // Logs the count for each of five tags, then their sum minus StaticMethods._Count,
            // then the sum beside _Count.
            if (GUI.Button(new Rect(820, 50, 120, 30), "Count"))
            {
                GameObject[] goss;
                GameObject[] goss2;
                GameObject[] goss3;
                GameObject[] goss4;
                GameObject[] goss5;
                goss = GameObject.FindGameObjectsWithTag("Tent");
                goss2 = GameObject.FindGameObjectsWithTag("Veh");
                goss3 = GameObject.FindGameObjectsWithTag("Env");
                goss4 = GameObject.FindGameObjectsWithTag("Product");
                goss5 = GameObject.FindGameObjectsWithTag("Decor");
                Debug.Log("1 " + goss.Length);
                Debug.Log("2 " + goss2.Length);
                Debug.Log("3 " + goss3.Length);
                Debug.Log("4 " + goss4.Length);
                Debug.Log("5 " + goss5.Length);
                Debug.Log("Count " + ((goss.Length + goss2.Length + goss3.Length + goss4.Length + goss5.Length) - StaticMethods._Count));
                Debug.Log("Разница " + (goss.Length + goss2.Length + goss3.Length + goss4.Length + goss5.Length) + " myCount " + StaticMethods._Count);
            }
            // The TimeOn button appears only after TimeStop, and it restores a time scale of 1.
            if (bTimeStop)
            {
                if (GUI.Button(new Rect(250, 140, 100, 30), "TimeOn"))
                {
                    Time.timeScale = 1;
                    bTimeStop = false;
                }
            }
            if (GUI.Button(new Rect(110, 40, 100, 30), "CrPlants"))
            {
                CreatePlanes();
            }
           
            if (GUI.Button(new Rect(110, 200, 100, 30), "++"))
            {
                Debug.Log(ScrMainMenu_GUI.curWindow);
            }
            // Takes a man from StaticMethods.GetFreeman for a fixed position and orders him to
            // build there; nothing happens when no man is returned. The next button asks for a man
            // near (1017, 0, 700) but orders the build at (1011, 0, 700).
            if (GUI.Button(new Rect(110, 70, 250, 30), "Отправить в красную точку"))
            {
                ScrMan _man = StaticMethods.GetFreeman(new Vector3(994, 0, 694));
                if (_man != null)
                    _man.StructureOrder(new Vector3(994, 0, 694), ManStatus.Build);
            }
            if (GUI.Button(new Rect(110, 100, 250, 30), "Отправить за пределы локации"))
            {
                ScrMan _man = StaticMethods.GetFreeman(new Vector3(1017, 0, 700));
                if (_man != null)
                    _man.StructureOrder(new Vector3(1011, 0, 700), ManStatus.Build);
            }
            // This button and the next set both transform.position and CurPos to the same point
            // before GoToForest. The first uses a point its label calls red, the second one its
            // label calls green.
            if (GUI.Button(new Rect(110, 130, 250, 30), "Стоит в красной точке, хочет в лес"))
            {
                ScrMan _man = StaticMethods.GetFreeman(new Vector3(1017, 0, 700));
                if (_man != null)
                {
                    _man.transform.position = new Vector3(1000, 0, 696);
                    _man.CurPos = new Vector3(1000,0,696);
                    _man.GoToForest(ManStatus.GetBerry);
                }
            }
            if (GUI.Button(new Rect(110, 160, 250, 30), "Стоит в зеленой точке, хочет в лес, но пути нету вообще никуда"))
            {
                ScrMan _man = StaticMethods.GetFreeman(new Vector3(1017, 0, 700));
                if (_man != null)
                {
                    _man.transform.position = new Vector3(996, 0, 668);
                    _man.CurPos = new Vector3(996, 0, 668);
                    _man.GoToForest(ManStatus.GetBerry);
                }
            }
            // Clears all Debug markers, then puts a thin green cylinder tagged Debug at the entry
            // point of each tent in StaticValues.lstTents.
            if (GUI.Button(new Rect(110, 110, 100, 30), "CrTentsPoss"))
            {
                GameObject[] goss5 = GameObject.FindGameObjectsWithTag("Debug");
                for (int i = 0; i < goss5.Length; i++)
                {
                    Destroy(goss5[i]);
                }
                for (int i = 0; i < StaticValues.lstTents.Count; i++)
                {
                    GameObject CurNewGo2 = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    CurNewGo2.transform.localScale = new Vector3(0.02f, 0.1f, 0.02f);

                    CurNewGo2.transform.position = StaticValues.lstTents[i].PosEnter;
                    CurNewGo2.tag = "Debug";
                    CurNewGo2.renderer.material.color = Color.green;
                }

            }
        }
    }
    /// <summary>
    /// Draws the MyMatrix grid. It clears the Debug markers, then instantiates the SamplePlane
    /// resource at every cell position under a new cylinder parent, green where Status is -1 and
    /// red otherwise. It reads MyMatrix.Height, Weight and arPoints, so a level must have been
    /// loaded first.
    /// </summary>
    static void CreatePlanes()
    {
      
        GameObject[] go5 = GameObject.FindGameObjectsWithTag("Debug");
        for (int i = 0; i < go5.Length; i++)
        {
            Destroy(go5[i]);
        }
        GameObject plane;
        Transform trans = GameObject.CreatePrimitive(PrimitiveType.Cylinder).transform;
        Object obj = Resources.Load("Prefab/SamplePlane");
       
        for (int i = 0; i < MyMatrix.Height; i++)
        {
            for (int j = 0; j < MyMatrix.Weight; j++)
            {
                plane = (GameObject)Instantiate(obj, // объект плоскости создается
             MyMatrix.arPoints[i, j].myPos, Quaternion.identity);
                plane.transform.parent = trans;
                if (MyMatrix.arPoints[i, j].Status == -1)
                    plane.renderer.material.color = Color.green;
                else
                    plane.renderer.material.color = Color.red;
            }
        }
    }
    /// <summary>
    /// Freezes the game by setting the time scale to 0, which also makes the TimeOn button appear
    /// in debug mode.
    /// </summary>
    internal static void TimeStop()
    {
        bTimeStop = true;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Включить/Отключить скрипт для работы с камерой 
    /// </summary>
    public bool StateDragCamera
    {
        // Setting does nothing when no DragCamera is assigned, and reading then returns false.
        // Unity's object truth test also treats a destroyed component as missing.
        set
        {
            if (myC)
                myC.enabled = value;
        }
        get
        {
            return (myC) ? myC.enabled : false;
        }
    }



}
