// Standard Assets 水面渲染部件的替身（属于渲染器）：只记下最后交来的水块与摄像机，别的都不做
using UnityEngine;

public abstract class WaterPart : MonoBehaviour
{
	public Transform tile;
	public Camera camera;
	public void WaterTileBeingRendered (Transform tr, Camera currentCam)
	{
		tile = tr;
		camera = currentCam;
	}
}

public class PlanarReflection : WaterPart { }

public class WaterBase : WaterPart { }
