/*
 * Declares three ways to ask for the water level: at a 3D point, at x, y, z, or at x, z.
 */
using UnityEngine;

namespace LostPolygon.DynamicWaterSystem {
    public interface IDynamicWaterFieldState {
        float GetWaterLevel(Vector3 position);
        float GetWaterLevel(float x, float y, float z);
        float GetWaterLevel(float x, float z);
    }
}
