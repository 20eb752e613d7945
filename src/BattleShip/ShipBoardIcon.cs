using UnityEngine;

namespace BattleShip
{
	/// <summary>
	/// Icon of a unit that boards the battleship to recover (RecoverStatus.Icon): the pilot's
	/// face, set on a hanger slot while the unit is on board and put away in a pool otherwise.
	/// Tapping it while the unit may go out sets IsPush.
	/// </summary>
	public class ShipBoardIcon : System.IDisposable
	{
		private const string PrefabPath = "Assets/Design/Prefabs/Battle/ship_board_icon.prefab";
		private const string PilotTextureName = "tex_pilot";
		private const string GoOutOkName = "spr_go_out_ok";

		private GameObject iconObject;
		private UITexture pilotTexture;
		private GameObject goOutOkObject;
		private bool isGoOutOK;

		/// <summary>
		/// Set by a tap while the unit may go out; ShipHanger clears it every frame.
		/// </summary>
		public bool IsPush { get; set; }

		public void Initialize(int cid, int pilotChipID, Transform parent)
		{
			IsPush = false;
			isGoOutOK = false;
			Object prefab = ResourceLoader.Load(PrefabPath);
			if (prefab == null)
			{
				return;
			}
			iconObject = Object.Instantiate(prefab) as GameObject;
			if (iconObject == null)
			{
				return;
			}
			iconObject.name = iconObject.name.Replace("(Clone)", string.Empty);
			iconObject.transform.SetParent(parent, false);
			Transform texTrans = iconObject.transform.Find(PilotTextureName);
			if (texTrans != null)
			{
				pilotTexture = texTrans.GetComponent<UITexture>();
			}
			if (pilotTexture != null)
			{
				// As the mind bar does: the pilot chip's face when one is set, else the unit's.
				TextureLoader.SetID(pilotTexture, TextureUtil.Path.PILOT_S, pilotChipID > 0 ? pilotChipID : cid);
			}
			Transform okTrans = iconObject.transform.Find(GoOutOkName);
			if (okTrans != null)
			{
				goOutOkObject = okTrans.gameObject;
				goOutOkObject.SetActive(false);
			}
			UIEventListener.Get(iconObject).onClick += OnClick;
			iconObject.SetActive(false);
		}

		/// <summary>
		/// Shows whether the unit may go out now; only then does a tap count.
		/// </summary>
		public void SetGoOutOK(bool ok)
		{
			isGoOutOK = ok;
			if (goOutOkObject != null)
			{
				goOutOkObject.SetActive(ok);
			}
		}

		/// <summary>
		/// Puts the icon on the hanger slot.
		/// </summary>
		public void SetOnBoard(Transform slot)
		{
			if (iconObject == null)
			{
				return;
			}
			iconObject.transform.SetParent(slot, false);
			iconObject.transform.localPosition = Vector3.zero;
			iconObject.SetActive(true);
		}

		/// <summary>
		/// Puts the icon away in the pool of unused icons.
		/// </summary>
		public void SetOffBoard(Transform pool)
		{
			IsPush = false;
			SetGoOutOK(false);
			if (iconObject == null)
			{
				return;
			}
			iconObject.transform.SetParent(pool, false);
			iconObject.SetActive(false);
		}

		public void Dispose()
		{
			if (iconObject != null)
			{
				Object.Destroy(iconObject);
				iconObject = null;
			}
			pilotTexture = null;
			goOutOkObject = null;
		}

		private void OnClick(GameObject go)
		{
			if (isGoOutOK)
			{
				IsPush = true;
			}
		}
	}
}
