using UnityEngine;

/// <summary>
/// Z mesh.
/// 简单的网格编辑器
/// 能改变mesh 网格原先设定的图片大小
/// </summary>
[ExecuteInEditMode]
public class ZMesh : MonoBehaviour {

	//网格过滤器
	public MeshFilter meshFilter;

	//渲染器
	public MeshRenderer meshRenderer;

	//网格
	public Mesh mesh;

	//顶点
	public Vector3[] vertices;

	//纹理坐标
	public Vector2[] uv;

	/// <summary>
	/// Triangles index into the four vertices; BaseMesh sets them and UpdateMesh only reuses them.
	/// </summary>
	public int[] triangles;

	//自定义大小
	public Vector2 size = new Vector2 (1, 1);

	//是否编辑模式
	public bool isEditorMode = false;

	/// <summary>
	/// Swaps the uv columns so the texture is mirrored horizontally.
	/// </summary>
	public bool isReverse = false;

	// Use this for initialization
	void Start () {

		CheckBase ();

		UpdateMesh ();
	
	}
	
	// Update is called once per frame
	void Update () {

		// Rebuilding every frame lets size and isReverse changes show while editing; off, the mesh
		// is built only in Start.
		if (isEditorMode) {

			UpdateMesh ();

		}
	
	}

	/// <summary>
	/// 初始化基础
	/// </summary>
	[ContextMenu("CheckBase")]
	void CheckBase(){

		if (meshFilter == null) {
			meshFilter = GetComponent<MeshFilter> ();

		}

		if (meshFilter == null) {
			meshFilter = gameObject.AddComponent<MeshFilter> ();

		}

		// Reading meshFilter.mesh at play time hands back a per-object copy of a shared mesh, or a
		// new empty one where none is set.
		if (mesh == null && meshFilter.mesh != null) {
			mesh = meshFilter.mesh;

		}

		// A mesh whose triangles were never set gets the base quad too.
		if (mesh == null || triangles.Length == 0) {

			print ("mesh==null");

			mesh = new Mesh ();

			// BaseMesh must run before a fresh mesh is used, since UpdateMesh needs triangles to
			// be set.
			BaseMesh ();

			meshFilter.mesh = mesh;

		}

		if (meshRenderer == null) {

			meshRenderer = GetComponent<MeshRenderer> ();

		}

		if (meshRenderer == null) {

			meshRenderer = gameObject.AddComponent<MeshRenderer> ();

		}

	}
		
	/// <summary>
	/// 写入基本数据
	/// </summary>
	[ContextMenu("BaseMesh")]
	void BaseMesh(){

		vertices = new Vector3[] {

			new Vector3 (-1, 1, 0),
			new Vector3 (1, 1, 0),
			new Vector3 (1, -1, 0),
			new Vector3 (-1, -1, 0)

		};

		uv = new Vector2[] {

			new Vector2 (0, 1),
			new Vector2 (1, 1),
			new Vector2 (1, 0),
			new Vector2 (0, 0)

		};

		triangles = new int[] {

			0,1,2,
			2,3,0

		};

		UpdateMesh ();

	}

	/// <summary>
	/// 更新mesh
	/// </summary>
	[ContextMenu("UpdateMesh")]
	void UpdateMesh(){

		// The mesh is cleared and refilled, not made anew, so editor mode allocates none a frame.
		if (mesh == null) {
			mesh = new Mesh ();
		}
		mesh.Clear ();

		UpdateVertices ();

		mesh.vertices = vertices;

		if (isReverse) {
			
			uv = new Vector2[] {

				new Vector2 (1, 1),
				new Vector2 (0, 1),
				new Vector2 (0, 0),
				new Vector2 (1, 0)

			};
			
		} else {
			
			uv = new Vector2[] {

				new Vector2 (0, 1),
				new Vector2 (1, 1),
				new Vector2 (1, 0),
				new Vector2 (0, 0)

			};
			
		}

		mesh.uv = uv;

		mesh.triangles = triangles;

		meshFilter.mesh = mesh;

	}

	/// <summary>
	/// 顶点数据
	/// </summary>
	void UpdateVertices(){

		// The base quad spans -1..1, so the final width is 2 * size.x; e.g. size (3, 0.5) gives a
		// 6 by 1 quad.
		vertices = new Vector3[] {

			new Vector3 (-1, 1, 0),
			new Vector3 (1, 1, 0),
			new Vector3 (1, -1, 0),
			new Vector3 (-1, -1, 0)

		};

		for (int i = 0; i < vertices.Length; i++) {

			vertices [i].x *= size.x;
			vertices [i].y *= size.y;

		}

	}

}
