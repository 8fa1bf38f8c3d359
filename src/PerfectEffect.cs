/*
 * Draws a flat rectangular ring mesh (an outer rectangle with an inner hole) that grows and fades
 * out, and then returns to the PerfectEffect pool. CheckPerfect calls SetPosition and SetSize
 * before PlayScale, so the mesh exists before the scale tween rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using unityTools;

[ExecuteInEditMode]
public class PerfectEffect : MonoBehaviour {
	MeshFilter meshFilter;
	Mesh mesh;
	private Vector3[] vertices = new Vector3[8];
	private int[] indices = new int[24];
	/// <summary>
	/// Alpha 0 means a ring is invisible until RealPlayScale sets alpha to 1.
	/// </summary>
	private Color color = new Color(1,1,1,0);
	private float innerLength = 0;
	private float innerWidth = 0;
	private float width = 0;
	private float scale = 1;
	private float targetScale = 0;
	void Awake () {
	}
	void UpdateVertices (float innerLength, float innerWidth, float width) {
		// Example: inner size 2.6 by 1 with border 0.2 gives inner half-extents 1.3 by 0.5 and
		// outer ones 1.5 by 0.7.
		float length = innerLength / 2;
		float innerW = innerWidth / 2;
		float outerL = length + width;
		float outerW = innerW + width;
		// Vertices 0 to 3 are the outer corners and 4 to 7 the matching inner corners, all at y =
		// 0.
		vertices[0] = new Vector3(-outerL, 0, -outerW);
		vertices[1] = new Vector3(-outerL, 0, outerW);
		vertices[2] = new Vector3(outerL, 0, -outerW);
		vertices[3] = new Vector3(outerL, 0, outerW);
		
		vertices[4] = new Vector3(-length, 0, -innerW);
		vertices[5] = new Vector3(-length, 0, innerW);
		vertices[6] = new Vector3(length, 0, -innerW);
		vertices[7] = new Vector3(length, 0, innerW);
	}
	void UpdateIndices () {
		// Eight triangles, two per side, join each outer edge to its inner edge, which leaves the
		// middle empty.
		indices[0] = 0;
		indices[1] = 1;
		indices[2] = 4;
		indices[3] = 1;
		indices[4] = 5;
		indices[5] = 4;
		indices[6] = 1;
		indices[7] = 3;
		indices[8] = 5;
		indices[9] = 3;
		indices[10] = 7;
		indices[11] = 5;
		indices[12] = 3;
		indices[13] = 2;
		indices[14] = 7;
		indices[15] = 2;
		indices[16] = 6;
		indices[17] = 7;
		indices[18] = 2;
		indices[19] = 0;
		indices[20] = 6;
		indices[21] = 0;
		indices[22] = 4;
		indices[23] = 6;
	}
	public void UpdateMesh() {
		// One mesh per effect, made once and refilled on each update.
		if (mesh == null) mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.triangles = indices;
		meshFilter = this.gameObject.GetComponent<MeshFilter>();
		meshFilter.mesh = mesh;
	}
	public void SetColor(Color color) {
		// Reading .material gives this renderer its own material instance, so rings fade
		// independently.
		this.gameObject.GetComponent<MeshRenderer>().material.SetColor ("_Color", color);
	}
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	public void SetPosition(Vector3 pos) {
		// The ring is placed 3 units below the position it is given.
		this.transform.localPosition = pos - new Vector3(0,3,0);
	}
	public void SetSize(float innerLength, float innerWidth, float width) {
		this.innerLength = innerLength;
		this.innerWidth = innerWidth;
		this.width = width;
		UpdateIndices();
		UpdateVertices(innerLength, innerWidth, width);
		UpdateMesh();
	}
	public void PlayAlpha() {
		gameObject.SetActive (true);
		DOTween.ToAlpha(() => {
			return color;
		},x => {
			color = x;
			SetColor(color);
		}, 1, 0.1f)
			.OnComplete(delegate {
				Hide();
			});
	}
	public void PlayScale(float delay, float scale) {
		gameObject.SetActive (true);
		targetScale = scale;
		// Each play starts from full size; the tween runs from 1 to targetScale.
		this.scale = 1;
		StartCoroutine ("RealPlayScale", delay);
	}
	IEnumerator RealPlayScale(float delay) {
		yield return new WaitForSeconds (delay);
		color.a = 1;
		SetColor (color);
		DOTween.To (() => {
			return this.scale;
		}, x => {
			this.scale = x;
			// Only the hole is scaled; the border keeps its width.
			UpdateVertices (innerLength * x, innerWidth * x, width);
			UpdateMesh ();
		}, targetScale, 0.6f);
		// The 0.6 s fade starts together with the 0.6 s growth, so the ring fades while it
		// expands.
		Hide();
	}
	public void Hide() {
		DOTween.ToAlpha(() => {
			return color;
		},x => {
			color = x;
			SetColor(color);
		}, 0, 0.6f)
			.OnComplete(delegate {
	      // The object is deactivated before it is recycled, so the pool only gets inactive
	      // objects back.
	      gameObject.SetActive (false);
				ResetPerfectEffect();
			});
	}
	public void ResetPerfectEffect()
	{
    GamePlay.Instance.GetPerfectEffectPool().RecycleObject(gameObject);
	}
}
