// Stand-in for the SmartBeat crash-report SDK (SmartBeat.SmartBeat). No report is ever sent; the
// breadcrumbs that a report would carry are kept, the latest ones only.
using System.Collections.Generic;

namespace SmartBeat
{
	public static class SmartBeat
	{
		private const int MaxBreadcrumbs = 100;
		private static readonly Queue<string> breadcrumbs = new Queue<string>();

		public static void leaveBreadcrumb(string breadcrumb)
		{
			breadcrumbs.Enqueue(breadcrumb);
			while (breadcrumbs.Count > MaxBreadcrumbs)
			{
				breadcrumbs.Dequeue();
			}
		}
	}
}
