// Stand-in for the camera-effect assets (CameraPlay and the CameraFilterPack filters): renderer
// assets that can't be had here. Effect calls print what they would show; filters are switched
// on and off by the scripts.
using UnityEngine;

public static class CameraPlay
{
    public static bool Thermavision_Switch, WidescreenH_Switch;

    public static void Zoom(float zoom, float time) { Debug.Log("[camera] zoom " + zoom + " over " + time + " s"); }
    public static void Shockwave(float x, float y, float speed, float size) { Debug.Log("[camera] shockwave at (" + x + ", " + y + ")"); }
    public static void Hit(Color color, float time) { Debug.Log("[camera] hit " + color + " for " + time + " s"); }
    public static void BloodHit(float strength, float time) { Debug.Log("[camera] blood hit " + strength + ", " + time); }
}

public class CameraFilterPack_Distortion_ShockWave : MonoBehaviour { }
public class CameraFilterPack_TV_Old_Movie_2 : MonoBehaviour { }
public class CameraFilterPack_FX_Drunk2 : MonoBehaviour { }
public class CameraFilterPack_TV_Horror : MonoBehaviour { }
public class CameraFilterPack_Color_GrayScale : MonoBehaviour { }
public class CameraFilterPack_FX_Drunk : MonoBehaviour { }
