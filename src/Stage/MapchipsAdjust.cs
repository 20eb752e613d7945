/*
 * Serializable placement settings for a map chip: scale, two vertical offsets and a rotation,
 * taken from the default constants or given explicitly.
 */
using System;

namespace Stage
{
	/// <summary>
	/// マップチップの配置調整データ
	/// </summary>
	[Serializable]
	public class MapchipsAdjust
	{
		/// <summary>
		/// 大きさ
		/// </summary>
		public UnityEngine.Vector3	Scale;
		/// <summary>
		/// マップチップとの縦方向オフセット
		/// </summary>
		public float				BaseOffset;
		/// <summary>
		/// 構造物の縦方向オフセット
		/// </summary>
		public float				StructureOffset;
		/// <summary>
		/// 角度
		/// </summary>
		public UnityEngine.Vector3	Rot;

		public MapchipsAdjust()
		{
			Scale = ScaleDefault;
			BaseOffset = BaseOffsetDefault;
			StructureOffset = StructureOffsetDefault;
			Rot = RotDefault;
		}

		public MapchipsAdjust( UnityEngine.Vector3 scale, float baseOffset, float structureOffset, UnityEngine.Vector3 rot )
		{
			Scale = scale;
			BaseOffset = baseOffset;
			StructureOffset = structureOffset;
			Rot = rot;
		}

		/// <summary>
		/// ScaleDefault and RotDefault are mutable statics; because Vector3 is a struct, the
		/// parameterless constructor copies their values at that moment.
		/// </summary>
		public static UnityEngine.Vector3	ScaleDefault		= new UnityEngine.Vector3( 1, 1, 1 );
		public const float					BaseOffsetDefault	= 0.01f;
		public const float					StructureOffsetDefault = -0.3f;
		public static UnityEngine.Vector3	RotDefault			= new UnityEngine.Vector3( 10.0f, 0, 0 );
	}
}
