/*
 * Shows a unit's role as an icon: SetRole picks a sprite name on the assigned UISprite for the
 * given role id and shows it, or leaves it hidden for ids with no case.
 */
using UnityEngine;

public class SpriteUnitRoleIcon : MonoBehaviour {

	//	UI
	public UISprite m_spriteRole;	//	role

	// Use this for initialization
	void Awake ()
	{
	}
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	//	EVENT

	void OnDestroy()
	{
	}

	//	PUBLIC METHODS
	public void SetRole(int role)
	{
		// Hiding first means an unrecognised role leaves no icon from an earlier call visible.
		m_spriteRole.gameObject.SetActive(false);
		switch(role)
		{
		case ConstValue.UNIT_ROLE_ID_ATTACKER:		//	UNIT_ROLE_ID_ATTACKER = 0,
			m_spriteRole.spriteName = "team_organization_icon_type_atacker";
			break;
		case ConstValue.UNIT_ROLE_ID_TANK: 		    //	UNIT_ROLE_ID_TANK = 2,
			m_spriteRole.spriteName = "team_organization_icon_type_tank";
			break;
		case ConstValue.UNIT_ROLE_ID_SHOOTER: 		//	UNIT_ROLE_ID_SHOOTER = 1,
			m_spriteRole.spriteName = "team_organization_icon_type_shooter";
			break;
		case ConstValue.UNIT_ROLE_ID_HEALER: 		    //	UNIT_ROLE_ID_HEALER = 3,
			m_spriteRole.spriteName = "team_organization_icon_type_brave";
			break;
		case ConstValue.UNIT_ROLE_ID_SUPPORTER: 	//	UNIT_ROLE_ID_SUPPORTER = 4,
			m_spriteRole.spriteName = "team_organization_icon_type_cannon";
			break;
		// Unknown ids return early, so the sprite stays hidden with its old name.
		default:
			return;
		}
		// Reached only after a case has set a sprite name.
		m_spriteRole.gameObject.SetActive(true);
	}
}
