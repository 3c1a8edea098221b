/*
 * Shifts every UV of this object's mesh by half a unit on both axes, once at Start.
 */
using UnityEngine;

public class UvMover : MonoBehaviour {



    private float xOffset = .5f;
    private float yOffset = .5f;

    public void Start()
    {
		Mesh m = GetComponent<MeshFilter>().mesh;
		Vector2[] uv = m.uv;

        for (int i = 0; i < uv.Length; i++)
        {
            //calc the offset and apply the offset
            uv[i] = new Vector2(uv[i].x + xOffset, uv[i].y + yOffset);
        }
        // Assigning the edited array back is what applies the shift to the mesh.
        m.uv = uv;

    }

}
