using UnityEngine;

// UnityにおけるプリインシェーダーのLoadと参照をアセットバンドル使用時に正しく行うためのクラス
public class BuiltInShaderHolder : MonoBehaviour
{
	// シェーダーリスト
	public Shader[]	BuiltInShaders;
}
