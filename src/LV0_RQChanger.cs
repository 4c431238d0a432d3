/*
 * Runs in edit mode too and applies _renderQueue to _mat, which is taken from the first material
 * of _meshRender when one is set. Once time since level load is above zero, it removes this
 * component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LV0_RQChanger : MonoBehaviour {

	public Material _mat;

	public int _renderQueue;

	public MeshRenderer _meshRender;

	void Update () {
		if(_meshRender != null){
			_mat = _meshRender.materials[0];
		}
	
		if(_mat != null)
		{
			if(Time.timeSinceLevelLoad > 0)
			{
				Destroy(this);
			}
			else
			{

				_mat.renderQueue = _renderQueue;
			}
		}
	}
}
