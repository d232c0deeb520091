using UnityEngine;

/// <summary>
/// Each fixed step adds -0.00005 to offsetX, so the written texture offset grows by 0.00005. One
/// texture width takes 20000 steps.
/// </summary>
[System.Serializable]
public class TextureMoveBG : MonoBehaviour {

	//mengatur seberapa cepat dia berjalan| value positif mengulang texture ke kiri
	private float offsetSpeedX = 100;
	private float offsetSpeedY = 80;
	
	//dengan ini kita memindahkan posisi dari textur
	private float offsetX;
	private float offsetY;	
	
	public void Start(){
		print ("use2:" + name);
	}
	
	public void Update () {
	}
	
	//fungsi ini digunakan jika menggunakan physics
	public void FixedUpdate () {
		
		offsetSpeedX = -1;
		offsetX = offsetX + offsetSpeedX * 0.00005f;
		
		//mengatur agar tiap kali lebih besar dari satu atau nol jika lebih kecil dari satu
		if (offsetX >= 1) { offsetX = 0;}
		if (offsetY >= 1) { offsetY = 0;}
		
		//load offset yang dibuat ke dalam bahan
		Vector2 offset = GetComponent<Renderer>().material.mainTextureOffset;
		// Only x changes; the material's y offset stays as it was.
		offset.x = -offsetX;
		GetComponent<Renderer>().material.mainTextureOffset = offset;
	}
}
