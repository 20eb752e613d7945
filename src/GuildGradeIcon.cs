using UnityEngine;

/// <summary>
/// Guild grade badge: shows the icon of the given rank (one child per rank, rank 1 first) and, when
/// present, the grade's name from the guild grade base data.
/// </summary>
public class GuildGradeIcon : MonoBehaviour
{
	[SerializeField]
	private GameObject[] rankIcons;

	[SerializeField]
	private UILabel txtGradeName;

	public void Init(int rank)
	{
		if (rankIcons != null)
		{
			for (int i = 0; i < rankIcons.Length; i++)
			{
				if (rankIcons[i] != null)
				{
					rankIcons[i].SetActive(i == rank - 1);
				}
			}
		}
		if (txtGradeName != null)
		{
			txtGradeName.text = string.Empty;
			if (DataContext.guild_grade != null)
			{
				foreach (SSvGuildGradeBaseData grade in DataContext.guild_grade)
				{
					if (grade != null && grade.rank == rank)
					{
						txtGradeName.text = grade.name;
						break;
					}
				}
			}
		}
	}
}
