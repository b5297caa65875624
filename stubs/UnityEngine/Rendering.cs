// Stand-in for Unity 4's rendering API (renderers, materials, meshes, textures, cameras, particles).
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled { get; set; }
		public Material material { get; set; }
		public Material[] materials { get; set; }
		public Material[] sharedMaterials { get; set; }
		public bool isVisible { get; set; }
		public Bounds bounds { get; set; }
	}
	public class SkinnedMeshRenderer : Renderer {
		public SkinQuality quality { get; set; }
		public Mesh sharedMesh { get; set; }
	}
	public enum SkinQuality { Bone1 }
	public class Material : Object {
		public Color color { get; set; }
		public Texture mainTexture { get; set; }
		public void SetColor(string propertyName, Color color) { throw new NotImplementedException("playing a mission"); }
		public Color GetColor(string propertyName) { throw new NotImplementedException("playing a mission"); }
	}
	public class Mesh : Object {
		public Bounds bounds { get; set; }
		public Vector3[] vertices { get; set; }
		public Color[] colors { get; set; }
		public void RecalculateBounds() { throw new NotImplementedException("main menu"); }
	}
	public class MeshFilter : Component {
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get; set; }
	}
	public class Texture : Object {
	}
	public class RenderTexture : Texture {
	}
	public class Camera : Behaviour {
		public float aspect { get; set; }
		public Vector3 ViewportToWorldPoint(Vector3 position) { throw new NotImplementedException("main menu"); }
		public Vector3 WorldToViewportPoint(Vector3 position) { throw new NotImplementedException("main menu"); }
	}
	public class ParticleSystem : Component {
		public float startSize { get; set; }
	}
}
