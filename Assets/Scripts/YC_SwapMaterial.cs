/*
 * Replaces this object's renderer material with SwapTarget when SwapMaterial is called.
 */
using UnityEngine;

public class YC_SwapMaterial : MonoBehaviour
{
	public Material SwapTarget;
	
	public void SwapMaterial()
	{
		renderer.material = SwapTarget;
	}
}
