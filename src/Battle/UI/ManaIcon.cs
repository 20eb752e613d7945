using UnityEngine;

namespace Battle.UI
{
	/// <summary>
	/// One mana on the mana gauge (PanelManaGage): its element type, its glow, and its move into
	/// a gauge slot. Kept in UIPartsManager's buffer.
	/// </summary>
	public class ManaIcon : MonoBehaviour, IBufferable
	{
		/// <summary>
		/// Seconds a move into a slot takes.
		/// </summary>
		private const float MoveTime = 0.3f;

		[SerializeField] private UISprite _manaSprite;
		[SerializeField] private string[] _manaSpriteNames;		// sprite of each element type
		[SerializeField] private GameObject _activeEffect;		// 発光

		private int _elementType;

		private bool _isMoving;
		private float _moveDelay;
		private float _moveCounter;
		private Vector3 _moveFrom;
		private Vector3 _moveTo;

		/// <summary>
		/// Shows the mana of the element type at the position (world).
		/// </summary>
		public void Initialize(int type, Vector3 pos, bool animate, bool isPlaySE)
		{
			_elementType = type;
			if (_manaSprite != null && _manaSpriteNames != null && type >= 0 && type < _manaSpriteNames.Length)
			{
				_manaSprite.spriteName = _manaSpriteNames[type];
			}
			transform.position = pos;
			_isMoving = false;
			SetActiveEffect(false);
			gameObject.SetActive(true);
		}

		public int GetElementType()
		{
			return _elementType;
		}

		public void SetActiveEffect(bool active)
		{
			if (_activeEffect != null)
			{
				_activeEffect.SetActive(active);
			}
		}

		/// <summary>
		/// Moves the icon to the local position after the delay; no move when it is already there.
		/// </summary>
		public void MoveTo(Vector3 localPos, int index, float delay)
		{
			if (transform.localPosition == localPos)
			{
				_isMoving = false;
				return;
			}
			_moveFrom = transform.localPosition;
			_moveTo = localPos;
			_moveDelay = delay;
			_moveCounter = 0f;
			_isMoving = true;
		}

		/// <summary>
		/// True while a move started by MoveTo has not ended.
		/// </summary>
		public bool IsMoveAnim()
		{
			return _isMoving;
		}

		/// <summary>
		/// Gives the icon back to the buffer.
		/// </summary>
		public void DestroyIcon()
		{
			UIPartsManager.Release(this);
		}

		public void OnTakeInstance()
		{
			_isMoving = false;
			_elementType = 0;
		}

		public bool CanUse()
		{
			return !gameObject.activeInHierarchy;
		}

		public void OnReleaseInstance()
		{
			_isMoving = false;
			SetActiveEffect(false);
			gameObject.SetActive(false);
		}

		private void Update()
		{
			if (!_isMoving)
			{
				return;
			}
			if (_moveDelay > 0f)
			{
				_moveDelay -= Time.deltaTime;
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
