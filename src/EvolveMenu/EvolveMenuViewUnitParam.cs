/*
 * Serializable holder for the labels, sprites and textures that show one unit's base data, filled
 * in one pass by Set from an SSvUnitBaseData. Values missing from lookups leave a sprite blank
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvolveMenu
{
	[Serializable]
	public class EvolveMenuViewUnitParam
	{
		public UITexture Rarity;

		public UILabel MachineName;

		public UILabel WeaponName;

		public UISprite AttrFly;

		public UISprite AttrWeapon;

		public UILabel PilotName;

		public UISprite UnitRole;

		public UILabel Cost;

		public GameObject SpecificAbility;

		public IconBaseSubpilot SubPilot;

		public UITexture RobotRnederTex;

		public UITexture PilotTex;

		/// <summary>
		/// Role values 0 to 4 map to sprite names; any other role leaves UnitRole visible with an
		/// empty sprite.
		/// </summary>
		private readonly Dictionary<int, string> roleToSpriteName = new Dictionary<int, string>
		{

			{
				0,
				"card_detail_atacker"
			},

			{
				2,
				"card_detail_defender"
			},

			{
				1,
				"card_detail_shooter"
			},

			{
				3,
				"card_detail_brave"
			},

			{
				4,
				"card_detail_cannon"
			}
		};

		public void Set(SSvUnitBaseData unitBase)
		{
			// A null unit leaves every widget as it was.
			if (unitBase == null)
			{
				return;
			}
			TextureLoader.SetID(this.Rarity, TextureUtil.Path.RARE_ICON, unitBase.rarity, null, false);
			this.MachineName.text = unitBase.m_name;
			this.WeaponName.text = unitBase.w_name;
			this.AttrFly.gameObject.SetActive(unitBase.fly == 1);
			// Cleared first, so a reused panel drops a previous unit's beam icon when w_attr is
			// neither 2 nor 3.
			this.AttrWeapon.spriteName = string.Empty;
			if (unitBase.w_attr == 2 || unitBase.w_attr == 3)
			{
				this.AttrWeapon.spriteName = "card_detail_icon_beam";
			}
			this.PilotName.text = unitBase.p_name;
			this.UnitRole.gameObject.SetActive(true);
			this.UnitRole.spriteName = string.Empty;
			if (this.roleToSpriteName.ContainsKey(unitBase.role))
			{
				this.UnitRole.spriteName = this.roleToSpriteName[unitBase.role];
			}
			this.Cost.text = unitBase.cost.ToString();
			this.SpecificAbility.SetActive(unitBase.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL));
			// The callback runs once the pilot texture has loaded: it resizes the widget to the
			// texture's pixel size, then sets x to 0 while keeping y and z.
			TextureLoader.SetBasename(this.PilotTex, TextureUtil.Path.PILOT_M, unitBase.img_p, delegate
			{
				this.PilotTex.MakePixelPerfect();
				this.PilotTex.transform.localPosition = new Vector3(0f, this.PilotTex.transform.localPosition.y, this.PilotTex.transform.localPosition.z);
			}, false);
		}
	}
}
