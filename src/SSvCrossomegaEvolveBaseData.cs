/// <summary>スマホ転生のベースキャラごとの使用素材GUID情報</summary>
public class SSvCrossomegaEvolveBaseData
{
	/// <summary>ベースキャラID</summary>
	public int base_id;
	
	/// <summary>素材キャラID</summary>
	public int material_id;
	
	/// <summary>スマホ転生フォーム変化　素材キャラの使用GUID設定ID</summary>
	public int evolve_id;
}
