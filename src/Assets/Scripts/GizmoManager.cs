/*
 * Holds the orange, partly see-through gizmo colour for busy tiles.
 */
using UnityEngine;

public static class GizmoManager {
    public static Color busyTile = new Color32(255, 120, 0, 100);
}
