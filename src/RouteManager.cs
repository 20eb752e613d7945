/*
 * Finds a path between two grid tiles with an A*-style search, then shortens it into a list of
 * turning points. Initialize loads the blocked-tile table from GroundManager. CalcRoute resets the
 * node pool through SetGoal, opens the start, and repeatedly expands the open node with the lowest
 * cost-plus-heuristic score until it reaches the goal or the open list empties. The resulting tile
 * path is put in start-to-goal order and collinear points are removed. For non-enemy callers,
 * corners whose surrounding box has no blocked tile are also cut into diagonals.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RouteManager
{
	/// <summary>
	/// Blocked-tile table from NoThroughGrids, indexed [y, x - groundStartX]; true means the tile
	/// cannot be entered. Initialize must fill it before a search.
	/// </summary>
	bool[,] grids = null;
	List<Anode> open = null;
	/// <summary>
	/// Nodes keyed by GetKey, created on first visit and kept until the next SetGoal.
	/// </summary>
	Dictionary<int,Anode> pool = null;
	
	Point goal = default( Point );
	
	public RouteManager(){}
	
	public void Initialize()
	{
		GroundManager g = GroundManager.Get();
		if( g==null )
			return;
		grids = g.NoThroughGrids();
	}
	
	public void SetGoal( Point inGoal )
	{
		// Discards every node from the previous search, so visited state never carries over
		// between CalcRoute calls.
		open = new List<Anode>();
		pool = new Dictionary<int,Anode>();
		goal = inGoal;
	}
	
	private int GetKey( Point pos )
	{
		// Keys are distinct only while y stays within 0..99; for example, (3, 7) gives 307.
		return pos.x*100 + pos.y;
	}
	
	public Anode GetNode( Point pos )
	{
		int key = GetKey( pos );
		if( pool.ContainsKey(key) )
		{
			return pool[key];
		}
		Anode node = new Anode(pos);
		pool[key] = node;
		// The heuristic here is always Manhattan distance, matching the four-way moves that
		// CalcRoute uses.
		node.CalcHeuristicCost( goal, false );
		return node;
	}
	
	public void AddOpenList( Anode node )
	{
		open.Add(node);
	}
	
	public void RemoveOpenList( Anode node )
	{
		open.Remove(node);
	}
	
	public Anode OpenNode( Point pos, float cost, Anode parent, bool isForce = false )
	{
		// The goal tile is always accepted, even if it is blocked or outside the ground bounds.
		if( goal.x==pos.x && goal.y==pos.y )
		{
			isForce = true;
		}
		if( !isForce )
		{
			if( pos.x < GroundManager.groundStartX )
			{
				return null;
			}
			if( pos.y < 0 )
			{
				return null;
			}
			if( pos.x >= GroundManager.groundWidth )
			{
				return null;
			}
			if( pos.y >= GroundManager.groundDepth )
			{
				return null;
			}
			int _x = pos.x - GroundManager.groundStartX;
			if( pos.y >= grids.GetLength(0) )
			{
				return null;
			}
			if( _x >= grids.GetLength(1) )
			{
				return null;
			}
			if( grids[pos.y, _x] )
			{
				return null;
			}
		}
		Anode node = GetNode(pos);
		// An opened node keeps its first cost and parent. Tiles removed from the open list keep
		// Open status, so they are never reopened either.
		if( !node.IsNone() )
		{
			return null;
		}
		node.Open( parent, cost );
		AddOpenList( node );
		return node;
	}
	
	public void OpenAround( Anode node, bool isSlant = false )
	{
		if( isSlant )
		{
			//斜めありなら周囲9マスを開く
			for( int y = 0; y<3; y++ )
			{
				for( int x = 0; x<3; x++ )
				{
					Point pos = new Point( node.pos.x+(x-1), node.pos.y+(y-1) );
					// Diagonal and straight steps both cost 1; the centre tile is rejected because
					// the node itself is already opened.
					OpenNode( pos, node.cost+1f, node );
				}
			}

		}
		else
		{
			Point upper = new Point( node.pos.x-1, node.pos.y );
			Point left  = new Point( node.pos.x, node.pos.y-1 );
			Point right = new Point( node.pos.x+1, node.pos.y );
			Point under = new Point( node.pos.x, node.pos.y+1 );
			// Steps along y cost 1.1 against 1 for steps along x, making y movement slightly more
			// expensive when scores are compared.
			OpenNode( upper, node.cost+1f, node );
			OpenNode( left,  node.cost+1.1f, node );
			OpenNode( right, node.cost+1f, node );
			OpenNode( under, node.cost+1.1f, node );
		}
	}
	
	public Anode SearchMinScoreNodeFromOpenList()
	{
		// Nodes scoring above 9999 are never picked. On equal scores the lower cost wins, and on
		// equal cost the earlier node stays. Returns null for an empty list.
		float minScore	= 9999f;
		float minCost	= 9999f;
		Anode retNode = null;

		foreach (Anode node in open)
		{
			float score = node.GetScore();
			if( score > minScore )
			{
				continue;
			}
			if (score == minScore && node.cost >= minCost)
			{
				continue;
			}
			minScore = score;
			minCost = node.cost;
			retNode = node;
		}

		return retNode;
	}
	
	public List<Point> CalcRoute( Point start, Point inGoal, bool isEnemy = false )
	{
		SetGoal( inGoal );
		// The start is forced open regardless of bounds or blocking.
		Anode currentNode = OpenNode( start, 0f, null, true );
		List<Point> route = new List<Point>();
		do
		{
			RemoveOpenList( currentNode );
			OpenAround( currentNode );
			currentNode = SearchMinScoreNodeFromOpenList();
			if( currentNode == null )
			{
				// No reachable goal remains, so the route stays empty and is returned as is.
				break;
			}
			if( currentNode.pos.x == goal.x && currentNode.pos.y == goal.y )
			{
				RemoveOpenList( currentNode );
				// GetPath collects points from the goal back to the start, so the list is reversed
				// into start-to-goal order.
				currentNode.GetPath( route );
				route.Reverse();
				break;
			}
		} while ( true );
		if( route.Count <= 2 )
		{
			return route;
		}

		//直線削る
		List<Point> ret = new List<Point>();
		ret.Add(route[0]);
		// A middle point is dropped when it lies on one line with both neighbours; for example,
		// (0,0),(1,0),(2,0),(2,1) becomes (0,0),(2,0),(2,1).
		for( int i=1; i<route.Count-1; i++ )
		{
			if( route[i-1].x == route[i].x && route[i].x == route[i+1].x )
			{
				continue;
			}
			if( route[i-1].y == route[i].y && route[i].y == route[i+1].y )
			{
				continue;
			}
			ret.Add(route[i]);
		}
		ret.Add(route[route.Count-1]);
		// Enemy routes keep only the straight-line trimming.
		if( isEnemy )
		{
			return ret;
		}
		if( ret.Count <= 2 )
		{
			return ret;
		}
		
		//斜め削る
		List<Point> ret2 = new List<Point>();
		ret2.Add(ret[0]);
		for( int i=1; i<ret.Count-1; i++ )
		{
			int minX = ret[i].x;
			int maxX = ret[i].x;
			int minY = ret[i].y;
			int maxY = ret[i].y;
			if( ret[i-1].x < minX )
			{
				minX = ret[i-1].x;
			}
			if( ret[i+1].x < minX )
			{
				minX = ret[i+1].x;
			}
			if( ret[i-1].x > maxX )
			{
				maxX = ret[i-1].x;
			}
			if( ret[i+1].x > maxX )
			{
				maxX = ret[i+1].x;
			}
			if( ret[i-1].y < minY )
			{
				minY = ret[i-1].y;
			}
			if( ret[i+1].y < minY )
			{
				minY = ret[i+1].y;
			}
			if( ret[i-1].y > maxY )
			{
				maxY = ret[i-1].y;
			}
			if( ret[i+1].y > maxY )
			{
				maxY = ret[i+1].y;
			}
			bool isOK = true;
			// The bounding box of three corners must be free of blocked tiles to cut the middle
			// corner into a diagonal. Like OpenNode this indexes grids by x minus groundStartX.
			for( int yy = minY; yy <= maxY; yy++ )
			{
				for( int xx = minX; xx <= maxX; xx++ )
				{
					// Tiles outside the ground or the table are skipped, so they never block a
					// cut.
					if( xx < GroundManager.groundStartX || xx >= GroundManager.groundWidth || xx - GroundManager.groundStartX >= grids.GetLength(1) )
					{
						continue;
					}
					if( yy < 0 || yy >= GroundManager.groundDepth )
					{
						continue;
					}
					if( grids[yy, xx - GroundManager.groundStartX] )
					{
						isOK = false;
						break;
					}
				}
				if( !isOK )
				{
					break;
				}
			}
			// When the box is clear, the corner is dropped and the next point is added instead.
			// The loop's own increment then moves past that point, so it is not tested as a
			// corner; for example, (0,0),(2,0),(2,3) with a free box becomes (0,0),(2,3).
			if( isOK )
			{
				++i;
				if( i < ret.Count-1 )
				{
					ret2.Add(ret[i]);
				}
			}
			else
			{
				ret2.Add(ret[i]);
			}
		}
		ret2.Add(ret[ret.Count-1]);

		return ret2;
	}
	
	public class Anode
	{
		public eStatusType status = eStatusType.None;
		public float cost = 0f;
		public float heuristicCost = 0f;
		private Anode parent;
		public Point pos = default( Point );
		
		public enum eStatusType
		{
			None,
			Open,
			Close,
		}
		
		public Anode( Point p )
		{
			pos = p;
		}
		
		public float GetScore()
		{
			return cost + heuristicCost;
		}
		
		/// <summary>
		/// Uses Manhattan distance without slant and Chebyshev distance with it; goal (5,2) seen
		/// from (1,4) gives 6 or 4.
		/// </summary>
		public void CalcHeuristicCost( Point goal, bool isSlant = false )
		{
			if( isSlant )
			{
				Point sa = new Point( Mathf.Abs ( goal.x - pos.x ), Mathf.Abs ( goal.y - pos.y ) );
				heuristicCost = sa.x > sa.y ? sa.x : sa.y;
			}
			else
			{
				heuristicCost = Mathf.Abs ( goal.x - pos.x )+ Mathf.Abs ( goal.y - pos.y );
			}
		}
		
		public bool IsNone()
		{
			return (status == eStatusType.None);
		}
		
		public void Open( Anode p, float c )
		{
			status = eStatusType.Open;
			cost = c;
			parent = p;
		}
		
		public void Close()
		{
			status = eStatusType.Close;
		}
		
		/// <summary>
		/// Recurses through parent links to the start node, whose parent is null, appending points
		/// from the goal back to the start.
		/// </summary>
		public void GetPath( List<Point> p )
		{
			p.Add(pos);
			if( parent==null )
				return;
			parent.GetPath( p );
		}
	}
}
