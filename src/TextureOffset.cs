using UnityEngine;

[System.Serializable]
public class TextureOffset : MonoBehaviour {
	private float baseX;
	private float baseY;
	
	public float offsetX;
	public float offsetY;

	public float offsetTime = 0.2f;				//テクスチャ可変時間
	
	private float offsetTimeCnt = 0;			//テクスチャ可変時間カウント
	
	public bool	isUseShareMaterial = false;		//テクスチャOFFSET計算でMATERIALのどれを使用するか
	
	// Use this for initialization
	public virtual void  Start ()
	{
		offsetTimeCnt = 0;
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// Advances only once the accumulated time exceeds offsetTime, so the scroll moves in steps
		// (every 0.2 s by default) rather than smoothly.
		offsetTimeCnt += Time.deltaTime;
		if(offsetTimeCnt > offsetTime){
			offsetTimeCnt = 0;
			offsetTexture();
		}
	}
	
	//テクスチャOFFSET用
	public virtual void  offsetTexture (){
		// Each step wraps by 1 once it reaches 1; with offsetX 0.3 the sequence runs 0.3,
		// 0.6, 0.9, then 0.2.
		baseX += this.offsetX;
		if (baseX >= 1) {
			baseX -= 1;
		}
		baseY += this.offsetY;
		if (baseY >= 1) {
			baseY -= 1;
		}
		// The shared material changes every renderer using it, while material gives this renderer
		// its own instance.
		if(isUseShareMaterial){
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", new Vector2(baseX + this.offsetX,baseY + this.offsetY));
		}else{
			GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(baseX + this.offsetX,baseY + this.offsetY));
		}
	}
}
