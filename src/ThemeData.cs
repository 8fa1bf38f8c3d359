using UnityEngine;

/// <summary>
/// One theme: its cube templates, the cube colours by height and the sky.
/// </summary>
public class ThemeData : MonoBehaviour
{
	public CubeObj[] cubeObjTemps;
	public Color[] colors;
	public Material skyMaterial;

	private CubeObjPool[] cubeObjPools;

	public void Init()
	{
		gameObject.SetActive(true);
		// The pools are made the first time the theme is shown and kept for later rounds.
		if (cubeObjPools == null)
		{
			cubeObjPools = new CubeObjPool[cubeObjTemps.Length];
			for (int i = 0; i < cubeObjTemps.Length; i++)
			{
				cubeObjPools[i] = new CubeObjPool(cubeObjTemps[i], 5);
			}
		}
		GamePlay.Instance.SetSkybox(skyMaterial);
	}

	public void Destroy()
	{
		gameObject.SetActive(false);
	}

	public CubeObj GetRandomCubeObj()
	{
		CubeObjPool pool = cubeObjPools[Random.Range(0, cubeObjPools.Length)];
		CubeObj cubeObj = pool.GetOne();
		cubeObj.objPool = pool;
		return cubeObj;
	}

	public Color GetColorByIndex(int index)
	{
		return colors[index % colors.Length];
	}
}
