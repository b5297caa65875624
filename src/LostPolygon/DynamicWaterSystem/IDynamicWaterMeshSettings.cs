/*
 * Holds the mesh switches: whether normals are computed, whether the fast path is used, and
 * whether tangents are set.
 */
namespace LostPolygon.DynamicWaterSystem {
    public interface IDynamicWaterMeshSettings {
        bool CalculateNormals { get; }
        bool UseFastNormals { get; }
        bool SetTangents { get; }
    }
}
