// Stand-in for Unity 4's rendering API (renderers, materials, meshes, textures, cameras, particles).
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	// As Unity's, a renderer's materials are its own copies, made the first time they are asked for.
	public class Renderer : Component {
		Material[] shared = new Material[0];
		[NonSerialized] readonly HashSet<Material> own = new HashSet<Material>();

		public bool enabled { get; set; } = true;
		public Material material {
			get { if (shared.Length == 0) sharedMaterials = new[] { new Material() }; return materials[0]; }
			set { sharedMaterials = new[] { value }; }
		}
		public Material[] materials {
			get {
				for (int i = 0; i < shared.Length; i++)
					if (shared[i] != null && !own.Contains(shared[i])) { shared[i] = shared[i].Copy(); own.Add(shared[i]); }
				return (Material[])shared.Clone();
			}
			set { sharedMaterials = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); } }
		/// <summary>
		/// Here the host sets it and nothing works it out; in Unity isVisible is read-only and
		/// follows whether any camera renders the renderer.
		/// </summary>
		public bool isVisible { get; set; }
		/// <summary>
		/// Kept as set, as Commit of tk2dTextMesh does; in Unity 4 a renderer's bounds are
		/// read-only, the world box of its mesh.
		/// </summary>
		public Bounds bounds { get; set; }
	}
	public class SkinnedMeshRenderer : Renderer {
		public SkinQuality quality { get; set; }
		public Mesh sharedMesh { get; set; }
	}
	public enum SkinQuality { Bone1 }
	public class Material : Object {
		[NonSerialized] Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get; set; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		internal Material Copy() {
			return new Material { name = name, mainTexture = mainTexture, colors = new Dictionary<string, Color>(colors) };
		}
	}
	public class Mesh : Object {
		public Bounds bounds { get; set; }
		public Vector3[] vertices { get; set; }
		public Color[] colors { get; set; }
		public void RecalculateBounds() {
			if (vertices == null || vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices) {
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			bounds = b;
		}
	}
	public class MeshFilter : Component {
		/// <summary>
		/// Here mesh is unrelated to sharedMesh; in Unity, reading mesh gives a copy of the shared
		/// mesh, which the filter then keeps as its own.
		/// </summary>
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get; set; }
	}
	public class Texture : Object {
	}
	public class RenderTexture : Texture {
	}
	// A perspective camera, of Unity's default field of view (60 degrees) unless set; its aspect is the screen's
	// unless set. Viewport points run from (0,0) bottom-left to (1,1) top-right, z = depth along its view.
	public class Camera : Behaviour {
		float aspect_;
		public float fieldOfView { get; set; } = 60;
		float halfFovTan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		public float aspect { get { return aspect_ > 0 ? aspect_ : (float)Screen.width / Screen.height; } set { aspect_ = value; } }

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float h = position.z * halfFovTan;
			return transform.position + transform.rotation * new Vector3((position.x * 2 - 1) * h * aspect, (position.y * 2 - 1) * h, position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = p.z * halfFovTan;
			return new Vector3(p.x / (h * aspect) / 2 + 0.5f, p.y / h / 2 + 0.5f, p.z);
		}
	}
	public class ParticleSystem : Component {
		public float startSize { get; set; }
	}
}
