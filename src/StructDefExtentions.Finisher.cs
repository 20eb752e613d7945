using System.Collections.Generic;

/// <summary>
/// Finisher movie helpers: the numbers of the continuation movie files listed in arr_m_no.
/// </summary>
public static partial class StructDefExtentions
{
	public static int[] ToMovieIndex(this SSvSkillFinisherBaseData data)
	{
		return ParseMovieIndex(data.arr_m_no);
	}

	public static int[] ToMovieIndex(this SSvSkillFinisherArenaBaseData data)
	{
		return ParseMovieIndex(data.arr_m_no);
	}

	public static int[] ToMovieIndex(this SSvSkillFinisherCaptainBaseData data)
	{
		return ParseMovieIndex(data.arr_m_no);
	}

	public static int[] ToMovieIndex(this SSvSkillFinisherCaptainArenaBaseData data)
	{
		return ParseMovieIndex(data.arr_m_no);
	}

	/// <summary>
	/// arr_m_no holds comma-separated movie numbers. An empty string gives an empty array, which
	/// the callers read as a single unnumbered movie; entries that are not numbers are skipped.
	/// </summary>
	private static int[] ParseMovieIndex(string arr_m_no)
	{
		List<int> list = new List<int>();
		if (string.IsNullOrEmpty(arr_m_no))
		{
			return list.ToArray();
		}
		foreach (string s in arr_m_no.Split(','))
		{
			int index;
			if (int.TryParse(s.Trim(), out index))
			{
				list.Add(index);
			}
		}
		return list.ToArray();
	}
}
