// Helpers for laying out the scenes and prefabs in code, as the engine's editor would have saved them.
using UnityEngine;

static class Build
{
	public static GameObject Obj(string name, Transform parent = null)
	{
		return Obj(name, new Vector3(0, 0, 0), parent);
	}

	public static GameObject Obj(string name, Vector3 localPosition, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Tagged(string name, string tag, Vector3 localPosition, Transform parent = null)
	{
		GameObject go = Obj(name, localPosition, parent);
		go.tag = tag;
		return go;
	}

	/// <summary>A texture set in the inspector: only its name matters here.</summary>
	public static Texture Tex(string name)
	{
		return new Texture { name = name };
	}

	public static Material Mat(string name)
	{
		return new Material { name = name };
	}

	/// <summary>A GUITexture on its own object at the screen's origin, drawn at the pixel rect x,y,w,h.</summary>
	public static GUITexture Gui(string name, float x, float y, float w, float h, bool enabled = true, Transform parent = null)
	{
		GUITexture t = Obj(name, parent).AddComponent<GUITexture>();
		t.texture = Tex(name);
		t.pixelInset = new Rect(x, y, w, h);
		t.enabled = enabled;
		return t;
	}

	/// <summary>A GUIText on its own object at the screen's origin, anchored at pixel x,y.</summary>
	public static GUIText Text(string name, float x, float y, string text = "", bool enabled = true, Transform parent = null)
	{
		GUIText t = Obj(name, parent).AddComponent<GUIText>();
		t.pixelOffset = new Vector2(x, y);
		t.text = text;
		t.font = Resources.Load("fonts/Gotham-Bold18") as Font;
		t.enabled = enabled;
		return t;
	}

	/// <summary>A renderer with the given number of material slots.</summary>
	public static Renderer Render(GameObject go, int materials = 1)
	{
		Renderer r = go.AddComponent<Renderer>();
		Material[] m = new Material[materials];
		for(int i = 0; i < materials; i++)
			m[i] = Mat(go.name + "_" + i);
		r.materials = m;
		return r;
	}

	/// <summary>A mesh with a few vertices and their uvs.</summary>
	public static Mesh Mesh(string name)
	{
		Mesh mesh = new Mesh { name = name };
		mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
		mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		return mesh;
	}

	/// <summary>A body slot (jersey, pants, shoes, skin) with its skinned mesh.</summary>
	public static GameObject Slot(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		SkinnedMeshRenderer r = go.AddComponent<SkinnedMeshRenderer>();
		r.materials = new Material[] { Mat(name) };
		r.sharedMesh = Mesh(name);
		return go;
	}

	/// <summary>A model with a renderer and its own mesh, as the gear and trophy prefabs are.</summary>
	public static GameObject Model(string name, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		Render(go);
		go.AddComponent<MeshFilter>().sharedMesh = Mesh(name);
		return go;
	}

	public static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		return b;
	}
}
