/*
 * Draws one two-point line each frame as a four-vertex quad mesh, submitted with Graphics.DrawMesh
 * instead of through a renderer component. The start, end and width setters scale their value by
 * lineScale, with lineOffset also added to the points, and then call updateMesh. updateMesh
 * compares against cached last values and rewrites only what changed. The quad runs along local +Y
 * from the start point, is stretched to the line length and rotated to face the end point, and its
 * texture V repeats once every wrapSize units. Update scrolls the texture offset and can fade
 * alpha over fadeOutTime.
 */
using UnityEngine;

public class PBLineRenderer : MonoBehaviour {
	
	
	public Material initialMat;
	public float zDepth;
	public float horizontalOffsetAdjust;
	public float verticalOffsetAdjust;
			
	
	private Material _thisMaterial;
	private Mesh mesh;	
	private Vector3 position;
	private Quaternion rotation;
	
	
	private float _lineWidth;
	public Vector2 _lineStart;
	public Vector2 _lineEnd;
	private float _wrapSize;	
	
	/// <summary>
	/// These values are compared in updateMesh. Width starts at -1, so the first width that is set
	/// always differs and writes the vertices.
	/// </summary>
	private float lastLineWidth=-1f;
	private Vector2 lastLineEnd=Vector2.zero;
	private Vector2 lastLineStart=Vector2.zero;
	private float lastWrapSize=0;
	
	public float lineScale = 1.0f;
	public Vector2 lineOffset = Vector2.zero;
	
	private float elapsedTime;
	public float baseAlpha;
	public float _fadeOutTime;

	
	/// <summary>
	/// Scaling happens on set: assigning (2,3) with lineScale 2 and lineOffset (1,0) stores (5,6).
	/// The getter returns this stored, transformed value.
	/// </summary>
	public Vector2 lineStart {
		get { return _lineStart; }
		set { 
		    _lineStart = (value*lineScale) + lineOffset;
			updateMesh();	
		}
	}
	
	public Vector2 lineEnd {
		get { return _lineEnd; }
		set { 
			_lineEnd = (value*lineScale) + lineOffset;
			updateMesh();
		}
	}
	
	public float lineWidth {
		get { return _lineWidth; }
		set { 
			_lineWidth = value*lineScale;
			updateMesh();
		}
	}
	
	public Material material {
		get { return _thisMaterial; }
		set {
			// Copies the given material, so the texture scrolling and alpha changes made in Update
			// affect only this line.
			_thisMaterial = new Material(value);
		}
	}
	
	public float wrapSize {
		get { return _wrapSize; }
		set {
			_wrapSize = value;
			updateMesh();
		}
	}

	/// <summary>
	/// A nonzero value restarts the fade from the material's current alpha. Zero restores the saved
	/// baseAlpha, unless baseAlpha is zero.
	/// </summary>
	public float fadeOutTime {
		get { return _fadeOutTime; }
		set {
			_fadeOutTime = value;
			if(value != 0f) {
				elapsedTime = 0.0f;
				baseAlpha = _thisMaterial.color.a;
			}
			else if ( baseAlpha != 0f) {
				Color col = _thisMaterial.color;
				col.a = baseAlpha;
				_thisMaterial.color = col;
			}
				
		}
	}

	
	void Awake () {
		// This goes through the wrapSize setter, but updateMesh returns early here because mesh
		// has not been created yet.
		if (wrapSize == 0) {
			wrapSize = 25f;
		}
		
		//create original mesh
		mesh = new Mesh();
		// The base quad is 5 units wide and 100 high, running up +Y from the origin. updateMesh
		// later overwrites the x values with the width and the top y values with the length.
		mesh.vertices = new Vector3[] {
			new Vector3(-2.5f,0,0),
			new Vector3(-2.5f,100,0),
			new Vector3(2.5f,100,0),
			new Vector3(2.5f,0,0)
		};
		mesh.uv= new Vector2[] {
							new Vector2(0,0),
							new Vector2(0,1),
							new Vector2(1,1),
							new Vector2(1,0)
						};
		// Triangles 0-1-2 and 0-2-3 cover the quad, facing -Z to match the normals.
		mesh.triangles = new int[] {0,1,2,0,2,3};
		mesh.normals = new Vector3[] {new Vector3(0,0,-1), new Vector3(0,0,-1), new Vector3(0,0,-1), new Vector3(0,0,-1) };

		//setup initial world position & rotation
		position = Vector2.zero;
		rotation = Quaternion.identity;
		
		//update the lineWidth
		lineWidth = 1.0f;
		
		if(initialMat != null)
			material = initialMat;

		baseAlpha = material.color.a;
		
		updateMesh();
	}
	
	/// <summary>
	/// Index 0 sets the start and index 1 the end, and either call stores its z as the draw depth.
	/// The new depth reaches the mesh position only if the point actually changes, because
	/// updateMesh skips the position otherwise.
	/// </summary>
	public void SetPosition(int index, Vector3 position) {
		
		Vector2 startEnd = new Vector2( position.x, position.y );
		zDepth = position.z;
		if(index == 0) {
			lineStart = startEnd;
		}
		else if(index == 1) {
			lineEnd = startEnd;
		}
		else
			Debug.Log("Only supports two vertices right now");
	}
	
	/// <summary>
	/// Only the first width is used, so the line has one uniform width.
	/// </summary>
	public void SetWidth(float w1, float w2) {
		lineWidth = w1;	
	}
	
	public void SetVertexCount(int length) {
		if(length != 2) {
			Debug.Log("Only suppports two verticies");
		}
	}
	
	public void SetColors(Color start, Color end) {
	}
	
	public void updateMesh () {
		if(mesh == null)
			return;
			
		Vector3[] vertices = mesh.vertices;
		Vector2[] uvs = mesh.uv;
		
		//update width if changed
		if(_lineWidth != lastLineWidth) {
			// Puts half the width on each side of the centre line: width 4 gives x values of -2
			// and +2.
			float scaledWidth = _lineWidth/2;
					vertices[0].x= -scaledWidth;
					vertices[1].x= -scaledWidth;
					vertices[2].x= scaledWidth;
					vertices[3].x= scaledWidth;
			lastLineWidth = lineWidth;
		}
				
		//update line if changed
		if(_lineStart != lastLineStart || _lineEnd != lastLineEnd || _wrapSize != lastWrapSize) {
			position = new Vector3(_lineStart.x, _lineStart.y, zDepth);
			lastLineStart = _lineStart;		
			lastLineEnd = _lineEnd;
		
			Vector2 toEnd = lastLineEnd-lastLineStart;
			float dist = toEnd.magnitude;
			// Atan2(-x, y) gives the angle from +Y to the line direction. For start (0,0) and end
			// (3,4), dist is 5 and the angle is about -36.87 degrees, which turns the quad's +Y
			// edge onto (0.6,0.8).
			float angle = Mathf.Atan2(-toEnd.x, toEnd.y);
			rotation = Quaternion.Euler(0,0,angle*Mathf.Rad2Deg);	
		
			vertices[1].y = dist;
			vertices[2].y = dist;
			// With wrapSize 25 and a length of 100, the top V becomes 4 and the texture repeats
			// four times. A wrapSize of zero or less leaves the UVs and lastWrapSize unchanged.
			if(_wrapSize > 0) {
				float uvLength = dist/_wrapSize;
				uvs[1].y=uvLength;
				uvs[2].y=uvLength;
				lastWrapSize = _wrapSize;
			}
		}
		
		// Mesh.uv and mesh.vertices return copies, so the edited arrays must be assigned back for
		// the changes to take effect.
		mesh.uv = uvs;
		mesh.vertices = vertices;
	}
	
	void Update() {

		// The scroll speed is in texture units per second, multiplied by the frame time.
		if(horizontalOffsetAdjust != 0f || verticalOffsetAdjust != 0f) {
			Vector2 offset = _thisMaterial.mainTextureOffset;
			offset += new Vector2(horizontalOffsetAdjust * Time.deltaTime, verticalOffsetAdjust * Time.deltaTime);
			_thisMaterial.mainTextureOffset = offset;
		}
		
		if(fadeOutTime > 0.0f && elapsedTime <= fadeOutTime) {
			Color col = _thisMaterial.color;
			// Alpha moves linearly from baseAlpha to 0. With fadeOutTime 2 and 1 second elapsed,
			// alpha is half of baseAlpha. Once elapsedTime passes fadeOutTime, the last value set
			// is kept.
			col.a = Mathf.Lerp(baseAlpha, 0.0f, elapsedTime/fadeOutTime);
			_thisMaterial.color = col;
			
			elapsedTime += Time.deltaTime;
		}			
		
		// Nothing else renders this mesh, so it is submitted every frame on this GameObject's
		// layer.
		if(mesh != null)
			Graphics.DrawMesh(mesh, position, rotation, _thisMaterial, gameObject.layer);
	}
	
}
