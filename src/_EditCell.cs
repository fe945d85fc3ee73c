/*
 * Builds, from two marker transforms, the grid that _MatrixCell works with, via two context-menu
 * commands on the same object. "InitStart" must run before "Fill Matrix". It measures the Building
 * transform into _buildRect, with bounds and a top-left corner, and the Cell transform into
 * _buildCell, which holds size only. "Fill Matrix" then starts at that corner and lays cells left
 * to right and row by row toward lower z. It stores each cell centre in _MatrixCell.myCell and the
 * row width and row count in myInfo.
 */
using UnityEngine;
using System.Collections.Generic;


public class _EditCell : MonoBehaviour {
    public Transform Building;
    public Transform Cell;
    
   
    [ContextMenu("Fill Matrix")]
    void FillMatrix()
    {
        _MatrixCell m_Cell = GetComponent<_MatrixCell>();

        // Starts at the top-left corner: x is xMin and z is yMax, both set by InitRectBuilding.
        // The 0.1 height lifts the cell centres off the ground plane.
        Vector3 currentCorner = new Vector3(m_Cell._buildRect.x,0.1f, m_Cell._buildRect.z);

        float otsCh = (m_Cell._buildCell.height * 0.5f);
        float otsSh = m_Cell._buildCell.width * 0.5f;
        // A centre is the corner shifted half a cell toward +x and half a cell toward -z.
        Vector3 centr = returnCentr(currentCorner, otsSh, otsCh);

        List<StructureMatrix> ret = new List<StructureMatrix>();
        float counter = 0;
        float countZ = 0;
        float maxLengthCells = 0;


        Vector3 local = centr;
        bool nextRow = true;

        while (nextRow)
        {
            local = centr;
            local.x += otsSh;
            local.z -= otsCh;
            // A cell is added while its lower-right corner lies inside the rect. Example: xMin 0,
            // xMax 10, width 2 gives centres 1, 3, 5, 7 and 9; the next lower-right corner, at x
            // 12, is outside, so the row holds 5 cells.
            while (Contains(local, m_Cell._buildRect))
            {
                StructureMatrix newMatrix = new StructureMatrix(centr, false);
                ret.Add(newMatrix);
                currentCorner.x += m_Cell._buildCell.width;
                centr = returnCentr(currentCorner, otsSh, otsCh);
                local = centr;
                local.x += otsSh;
                local.z -= otsCh;
                counter++;
            }
            // Keeps the widest row, which becomes the row stride in index math.
            if (counter > maxLengthCells)
                maxLengthCells = counter;
            currentCorner.z -= m_Cell._buildCell.height;

            // Stops once the next row's bottom edge would pass yMin. countZ is only incremented
            // when another row follows, so it counts rows after the first.
            nextRow = currentCorner.z - m_Cell._buildCell.height >= m_Cell._buildRect.yMin;
            if (nextRow)
            {
                currentCorner.x = m_Cell._buildRect.x;

                centr = returnCentr(currentCorner, otsSh, otsCh);
                countZ++;
                counter = 0;
            }
        }

        // The rounded counts serve as integer strides, and the float copies feed column arithmetic
        // in _MatrixCell.
        m_Cell.myInfo.maxLeft = Mathf.RoundToInt(maxLengthCells);
        m_Cell.myInfo.maxUp = Mathf.RoundToInt(countZ);

        m_Cell.myInfo.floatMaxLeft = maxLengthCells;
        m_Cell.myInfo.floatMaxUp = countZ;

        m_Cell.myCell = null;
        // Cells are appended row after row, left to right. When every row has the same count, a
        // cell's index is row * maxLeft + column.
        m_Cell.myCell = (ret.ToArray());
    }

    bool Contains(Vector3 point, myRect obl)
    {
        // The rect's y bounds are compared against world z.
        return ((point.x >= obl.xMin && point.x <= obl.xMax) && (point.z <= obl.yMax && point.z >= obl.yMin));
    }
    Vector3 returnCentr(Vector3 leftMinPoint,float otsWidth,float otsHeight)
    {
        return new Vector3(leftMinPoint.x + otsWidth, leftMinPoint.y, leftMinPoint.z - otsHeight);
    }
    [ContextMenu("InitStart")]
    void InitSettings()
    {
        _MatrixCell m_Cell = GetComponent<_MatrixCell>();
        InitRectBuilding(ref m_Cell._buildRect, Building, false);
        InitRectBuilding(ref m_Cell._buildCell, Cell, true);
        
    }
    float Round(float n)
    {
        return Mathf.Round(n);
    }
    void InitRectBuilding(ref myRect _buildRectbuf, Transform refTrans,bool  sizeOnly)
    {
        Vector3 currentPosVector = new Vector3(refTrans.position.x, refTrans.position.y, refTrans.position.z);
        Vector3 localScaleVector = new Vector3(refTrans.lossyScale.x, refTrans.lossyScale.y, refTrans.lossyScale.z);

        refTrans.position = currentPosVector;
        refTrans.localScale = localScaleVector;

        _buildRectbuf.center = new Vector2(currentPosVector.x, currentPosVector.z);
        _buildRectbuf.height = (localScaleVector.z);
        _buildRectbuf.width = (localScaleVector.x);

        // For the cell marker (sizeOnly) only the centre and size change, so x and z below copy
        // whatever xMin and yMax already held.
        if (!sizeOnly)
        {
            // The x bounds use half the width rounded down, while the z bounds use the exact half.
            // Example: x scale 11 at position 0 gives xMin -5 and xMax 5 while width stays 11.
            _buildRectbuf.xMin = currentPosVector.x - Mathf.Floor(localScaleVector.x * 0.5f);
            _buildRectbuf.xMax = currentPosVector.x + Mathf.Floor(localScaleVector.x * 0.5f);

            _buildRectbuf.yMin = currentPosVector.z - (localScaleVector.z * 0.5f);
            _buildRectbuf.yMax = currentPosVector.z + (localScaleVector.z * 0.5f);
        }

        // Records the top-left corner that FillMatrix starts from.
        _buildRectbuf.x = _buildRectbuf.xMin;
        _buildRectbuf.z = _buildRectbuf.yMax;
    }
   

    
    
    [System.Serializable]
  public  class myRect
    {
        public Vector3 center;
        
        public float xMin;
        public float xMax;
        public float yMin;
        public float yMax;

        public float x;
        public float z;
        public float height;
        public float width;
    }
    [System.Serializable]
    public class InfoCell
    {
        public  int maxLeft; // ориентир поиска под редакторе.
        public int maxUp; // ориентир поиска в редакторе
        public float floatMaxLeft;
        public float floatMaxUp;
    }
}
