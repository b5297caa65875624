/*
 * Describes a body of water that a caller can query: its transform, 2D size, density and box
 * collider, plus a way to make a splash at a point with a given radius and force.
 */
using UnityEngine;

namespace LostPolygon.DynamicWaterSystem {
    public interface IDynamicWaterFluidVolume : IDynamicWaterFieldState {
        Transform transform { get; }
        Vector2 Size { get; }
        float Density { get; }
        BoxCollider Collider { get; }

        void CreateSplash(Vector3 center, float radius, float force);
    }
}
