using UnityEngine;

namespace Battle.UI
{
	/// <summary>
	/// Treasure box icon that flies from where an enemy dropped it to its slot on the battle GUI
	/// (PanelBattleGUI.ProduceTreasureBox). Kept in UIPartsManager's buffer.
	/// </summary>
	public class TreasureIcon : MonoBehaviour, IBufferable
	{
		/// <summary>
		/// Seconds the flight to the slot takes.
		/// </summary>
		private const float MoveTime = 0.5f;

		[SerializeField] private UISprite _boxSprite;
		[SerializeField] private string _normalSpriteName;
		[SerializeField] private string _silverSpriteName;
		[SerializeField] private string _goldSpriteName;

		private bool _isMoving;
		private float _moveCounter;
		private Vector3 _moveFrom;
		private Vector3 _moveTo;

		/// <summary>
		/// Shows the box of the type at the GUI position (world).
		/// </summary>
		public void SetIcon(Vector3 posGui, TreasureType type)
		{
			if (_boxSprite != null)
			{
				switch (type)
				{
				case TreasureType.Silver: _boxSprite.spriteName = _silverSpriteName; break;
				case TreasureType.Gold: _boxSprite.spriteName = _goldSpriteName; break;
				default: _boxSprite.spriteName = _normalSpriteName; break;
				}
			}
			transform.position = posGui;
			_isMoving = false;
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Flies the icon to the local position.
		/// </summary>
		public void MoveTo(Vector3 localPos)
		{
			_moveFrom = transform.localPosition;
			_moveTo = localPos;
			_moveCounter = 0f;
			_isMoving = true;
		}

		public bool IsMove()
		{
			return _isMoving;
		}

		public void OnTakeInstance()
		{
			_isMoving = false;
		}

		public bool CanUse()
		{
			return !gameObject.activeInHierarchy;
		}

		public void OnReleaseInstance()
		{
			_isMoving = false;
			gameObject.SetActive(false);
		}

		private void Update()
		{
			if (!_isMoving)
			{
				return;
			}
			_moveCounter += Time.deltaTime;
			float rate = Mathf.Clamp01(_moveCounter / MoveTime);
			transform.localPosition = Vector3.Lerp(_moveFrom, _moveTo, rate);
			if (rate >= 1f)
			{
				_isMoving = false;
			}
		}
	}
}
