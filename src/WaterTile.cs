using UnityEngine;

// Water is made out of patches that tile the entire world.

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
	public PlanarReflection reflection;
	public WaterBase waterBase;

	public void Start() { AcquireComponents(); }


	private void AcquireComponents()
	{
		// References already set in the Inspector are kept.
		if (!reflection) {
			// The parent's component is preferred. The tile's own is used only when it has no
			// parent.
			if (transform.parent) {
				reflection = transform.parent.GetComponent<PlanarReflection>();
			} else {
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}
		
		if (!waterBase) {
			if (transform.parent) {
				waterBase = transform.parent.GetComponent<WaterBase>();
			}
			else {
				waterBase = transform.GetComponent<WaterBase> ();
			}
		}
	}

	// * This function is called when the object becomes visible in the current camera.
	// * OnWillRenderObject() might be called multiple times per frame—once for each camera that can see the object.

	public void OnWillRenderObject()
	{
		// WaterTile 是 planarReflection 的子 gameObject
		if (reflection) {
			// Called once for each camera that renders the tile, with that camera passed along.
			reflection.WaterTileBeingRendered( transform, Camera.current);
		}
		if (waterBase) {
			waterBase.WaterTileBeingRendered (transform, Camera.current);
		}
	}
}
