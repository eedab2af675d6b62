using UnityEngine;
using System.Collections.Generic;

// Plays a sprite-sheet animation on the mesh of this object.
// Specify how many frames of animation you want to play
// per second and the number of columns and rows.

public class kAnimatedTexture_Ext : MonoBehaviour
{
    
    // The number of columns and rows in the texture
    public int colCount = 4;
    public int rowCount = 4;

    public int rowNumber;
    public int colNumber;
    public int totalCells = 4;
    // Play the animation at the specified frames per second
    public int fps = 10;
    public bool playOnce = true;
    Vector2 offset;
    Mesh showMesh;
    public float startTime;


    void Start()
    {
        // Reading .mesh gives this renderer its own mesh instance, so the UV changes do not affect
        // other objects that share the mesh.
        showMesh = GetComponent<MeshFilter>().mesh;
        this.startTime = Time.realtimeSinceStartup;

    }

    void Update()
    {
            SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
   }

    void OnEnable()
    {
        // Re-enabling restarts the animation from the first cell.
        this.startTime = Time.realtimeSinceStartup;
    }

    void OnDisable()
    {

    }

    private void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // Calculate index
        int index = (int)((Time.realtimeSinceStartup - this.startTime) * fps);

        // Repeat when exhausting all cells
        if (index <= totalCells || playOnce == false)
        {
            index = index % totalCells;
            // Size of every cell
            Vector2 size = new Vector2(1.0f / colCount, 1.0f / rowCount);
            // Split into horizontal and vertical index
            int uIndex = index % colCount;
            // The division is done in integers before converting to float, so vIndex is a whole
            // row number.
            float vIndex = index / colCount;
            offset = new Vector2(
                (uIndex + colNumber) * size.x,
                1 - size.y - (vIndex + rowNumber) * size.y
                );
            List<Vector2> points = new List<Vector2>();
            points.Add(offset);
            points.Add(offset + size);
            points.Add(offset + new Vector2(size.x, 0));
            points.Add(offset + new Vector2(0, size.y));
            // Assigning uv requires exactly four vertices, listed in this mesh's vertex order.
            showMesh.uv = points.ToArray();
        }
        else
        {
            List<Vector2> points = new List<Vector2>();
            points.Add(Vector2.zero);
            points.Add(Vector2.zero);
            points.Add(Vector2.zero);
            points.Add(Vector2.zero);
            showMesh.uv = points.ToArray();

        }


    }


}
