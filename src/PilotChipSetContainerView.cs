using UnityEngine;

/// <summary>
/// パイロットチップセットコンテナView
/// </summary>
public class PilotChipSetContainerView : MonoBehaviour
{
	/// <summary>
	/// パイロットチップコンテナビュー
	/// </summary> 
	[SerializeField]
	private PilotChipContainerView[] m_pilotChipContainerViewList;

	/// <summary>
	/// コンテナ数
	/// </summary>
	/// <value>The container number.</value>
	public int ContainerNum { get { return this.m_pilotChipContainerViewList.Length; } }

	/// <summary>
	/// コンテナビュー情報取得
	/// </summary>
	/// <returns>The pilot chip container view.</returns>
	/// <param name="no_">コンテナ番号</param>
	public PilotChipContainerView GetPilotChipContainerView(int no_) {
		
		// Indexes at or past the end return null; negative indexes are not checked and will throw.
		if(no_ >= this.m_pilotChipContainerViewList.Length) {
			return null;
		}

		return this.m_pilotChipContainerViewList[no_];
	}
}
