/// <summary>
/// An arena finisher as a plain finisher: every field the two records share is copied; the arena's
/// own ip, tr and hk are left out and skill_auto_type stays 0.
/// </summary>
public static partial class StructDefExtentions
{
	public static SSvSkillFinisherBaseData SkillConvet(this SSvSkillFinisherArenaBaseData data)
	{
		SSvSkillFinisherBaseData skill = new SSvSkillFinisherBaseData();
		skill.id = data.id;
		skill.name = data.name;
		skill.cost = data.cost;
		skill.type = data.type;
		skill.range = data.range;
		skill.color = data.color;
		skill.attr = data.attr;
		skill.ba_d = data.ba_d;
		skill.ba_a = data.ba_a;
		skill.bl_d = data.bl_d;
		skill.bl_a = data.bl_a;
		skill.p1t = data.p1t;
		skill.p1v = data.p1v;
		skill.p1u = data.p1u;
		skill.p2t = data.p2t;
		skill.p2v = data.p2v;
		skill.p2u = data.p2u;
		skill.p3t = data.p3t;
		skill.p3v = data.p3v;
		skill.p3u = data.p3u;
		skill.p4t = data.p4t;
		skill.p4v = data.p4v;
		skill.p4u = data.p4u;
		skill.p5t = data.p5t;
		skill.p5v = data.p5v;
		skill.p5u = data.p5u;
		skill.p6t = data.p6t;
		skill.p6v = data.p6v;
		skill.p6u = data.p6u;
		skill.p7t = data.p7t;
		skill.p7v = data.p7v;
		skill.p7u = data.p7u;
		skill.p8t = data.p8t;
		skill.p8v = data.p8v;
		skill.p8u = data.p8u;
		skill.p9t = data.p9t;
		skill.p9v = data.p9v;
		skill.p9u = data.p9u;
		skill.image = data.image;
		skill.effect = data.effect;
		skill.detail = data.detail;
		skill.omega_movie = data.omega_movie;
		skill.arr_m_no = data.arr_m_no;
		return skill;
	}
}
