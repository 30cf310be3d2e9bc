using UnityEngine;

/// <summary>
/// Merges the meshes into one SkinnedMeshRenderer with one bone per source mesh, so each part still
/// follows its own transform.
/// </summary>
public class MeshMerger : MonoBehaviour{
	
	public MeshFilter[] meshFilters;
	public Material material;
	
	void Start(){
		// With an empty array, every MeshFilter under this object is used, including one on the
		// object itself.
		if(meshFilters.Length==0){
			
			//"Populate it with child game object mesh filters"
			Component[] childMeshFilters= GetComponentsInChildren(typeof(MeshFilter));
			meshFilters = new MeshFilter[childMeshFilters.Length];
			
			int mfi=0;
			foreach (Component component in childMeshFilters){
				meshFilters[mfi++] = (MeshFilter)component;
			}
		}
		
		//"handle mesh data sizes"
		int numVertices=0;
		int numTriangles=0;
		foreach(MeshFilter mf in meshFilters) {
			numVertices+=mf.mesh.vertices.Length;
			numTriangles+=mf.mesh.triangles.Length;
			
			// If no material is set, the first source renderer's material is used for the whole
			// merged mesh.
			if(material==null){
				material=mf.gameObject.renderer.material;
			}
		}
		
		
		//"copy mesh data into arrays"
		Vector3[]   	vertices 	= new Vector3[numVertices];
		Vector3[]   	normals  	= new Vector3[numVertices];
		Transform[] 	bones 	 	= new Transform[meshFilters.Length];
		Matrix4x4[] 	bindPoses	= new Matrix4x4[meshFilters.Length];
		BoneWeight[]	boneWeights = new BoneWeight[numVertices];
		int[] 			seamTriangles = new int[numTriangles];
		Vector2[]		uVs			= new Vector2[numVertices];
		
		int numVerticesMerged=0;
		int numTrianglesMerged=0;
		int numNormalsMerged=0;
		int numUVsMerged=0;
		int meshFilterIndex = 0;
		foreach(MeshFilter mf in meshFilters) {
			foreach(int i in mf.mesh.triangles) {
				// Indices are shifted by the vertices already merged. If the first mesh had 24
				// vertices, index 0 of the second mesh becomes 24.
				seamTriangles[numTrianglesMerged++]=i + numVerticesMerged;
			}
			
			bones[meshFilterIndex] = mf.transform;
			// An identity bind pose plus a weight of 1 ties each vertex entirely to its source
			// transform.
			bindPoses[meshFilterIndex] = Matrix4x4.identity;
			
			// Normals and UVs start at this mesh's first vertex, so a mesh without them leaves its
			// own entries empty and the next mesh's data stays on its own vertices.
			numNormalsMerged = numVerticesMerged;
			numUVsMerged = numVerticesMerged;
			foreach(Vector3 v in mf.mesh.vertices) {
				boneWeights[numVerticesMerged] = (new BoneWeight(){ weight0=1 , boneIndex0=meshFilterIndex}) ;
				vertices[numVerticesMerged++] = v;
			}
			
			foreach(Vector3 v in mf.mesh.normals) {
				normals[numNormalsMerged++] = v;
			}
			
			foreach(Vector2 v in mf.mesh.uv) {
				uVs[numUVsMerged++] = v;
			}
			
			++meshFilterIndex;
			
			MeshRenderer mr = mf.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if(mr){
				// The source renderers are turned off so the parts are not drawn twice.
				mr.enabled = false;
			}
		}
		
		//"create the merged mesh and transfer the mesh data"
		Mesh mesh = new Mesh();
		mesh.name = 		gameObject.name;
		mesh.vertices = 	vertices;
		mesh.normals = 		normals;
		mesh.boneWeights = 	boneWeights;
		mesh.uv =  			uVs;
		mesh.triangles = 	seamTriangles;
		mesh.bindposes = 	bindPoses;
		
		//"Add a skinned mesh renderer and assign the merged mesh"
		// An object holds one renderer, so the object's own MeshRenderer gives way to it.
		MeshRenderer ownRenderer = GetComponent<MeshRenderer>();
		if(ownRenderer){
			DestroyImmediate(ownRenderer);
		}
		SkinnedMeshRenderer thisMeshRenderer = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		thisMeshRenderer.sharedMesh = mesh;
		thisMeshRenderer.bones = bones;
		
		// renderer now refers to the SkinnedMeshRenderer added above.
		renderer.material = material;
	}
}
