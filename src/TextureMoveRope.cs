using UnityEngine;

[System.Serializable]
public class TextureMoveRope : MonoBehaviour {

	//mengatur seberapa cepat dia berjalan| value positif mengulang texture ke kiri
	private float offsetSpeedX = 100;
	private float offsetSpeedY = 80;
	
	//dengan ini kita memindahkan posisi dari textur
	private float offsetX;
	private float offsetY;	
	
	public void Start(){
	}
	
	public void Update () {
	}
	
	//fungsi ini digunakan jika menggunakan physics
	public void FixedUpdate () {
		
		offsetSpeedX = 100;
		// Adds 0.12 per fixed step, so the check below resets it to 0 on the ninth step, at 1.08.
		offsetX = offsetX + offsetSpeedX * 0.0012f;
		offsetY = offsetY - offsetSpeedY * 0.0001f;
		
		//mengatur agar tiap kali lebih besar dari satu atau nol jika lebih kecil dari satu
		if (offsetX >= 1) { offsetX = 0;}
		if (offsetY >= 1) { offsetY = 0;}
		
		//load offset yang dibuat ke dalam bahan
		Vector2 offset = GetComponent<Renderer>().material.mainTextureOffset;
		// Only x is written; y keeps the material's own value.
		offset.x = -offsetX;
		GetComponent<Renderer>().material.mainTextureOffset = offset;
	}
}
