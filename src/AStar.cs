/*
 * Finds a walk across a grid of tiles from a start tile toward an end tile by stepping, one tile
 * at a time, to the free neighbour with the lowest score. ComputePath drives the loop: for each of
 * the eight neighbours it asks IsInClosedList whether the tile is already on the path, and lets
 * CheckOnAdjacentCell score it and claim the next slot of the closed list if it beats the step's
 * best so far. The closed list is both the working state and the result, and the returned array is
 * the same instance on every call, so a later call overwrites an earlier path. Scoring writes G, H
 * and F onto the Tile objects of the grid itself.
 */
using UnityEngine;

[System.Serializable]
public class AStar
{
	private Tile[,] m_LevelMatrix;
	/// <summary>
	/// Fixed 500-slot buffer holding the path built so far; ComputePath returns this very array,
	/// with a null after the last tile.
	/// </summary>
	private Tile[] m_CloseList;
	
	private int m_LevelMatrixRow;
	private int m_LevelMatrixColumn;
	/// <summary>
	/// After ComputePath, the number of tiles in the returned path; during the loop it stays one
	/// behind the write index and bounds the IsInClosedList scan.
	/// </summary>
	public int m_CloseListSize;
	
	/// <summary>
	/// A neighbour claims the slot only if its F is below this, so with 10000 a tile whose
	/// Manhattan distance to the end is 999 or more (F at least 10000) is never chosen.
	/// </summary>
	private int m_MinFCost = 10000;
	
	public AStar()
	{
		m_CloseList = new Tile[500];
		m_CloseListSize = 0;	
		m_LevelMatrixColumn = 0;
		m_LevelMatrixRow = 0;
	}
	
	/// <summary>
	/// x indexes dimension 0 (rows) and y dimension 1 (columns); the path runs from slot 0, the
	/// start, up to the slot before the first null.
	/// </summary>
	public Tile[] ComputePath(Tile[,] i_Matrix, Tile i_Start, Tile i_End)
	{
		int iCloseStackIndex	= 0;	
	    Tile actualTileAnalysed = i_Start;
		
		m_LevelMatrix = i_Matrix;
		
		// The start tile is read from the matrix at i_Start's coordinates, and the write index
		// moves to 1.
		m_CloseListSize = 0; m_CloseList[iCloseStackIndex] = m_LevelMatrix[i_Start.x, i_Start.y];	iCloseStackIndex++;
		
		m_LevelMatrixColumn = m_LevelMatrix.GetLength(1);
		m_LevelMatrixRow 	= m_LevelMatrix.GetLength(0);
	  
		// Ends when the current tile has the end's coordinates, when it is a dead end, or when the
		// closed list is nearly full.
		while((actualTileAnalysed.x != i_End.x || actualTileAnalysed.y != i_End.y) && m_CloseListSize < m_CloseList.Length - 2)
		{
			Utils.Log("Loop "+iCloseStackIndex);
			// Reset each step so only this step's neighbours compete for the next slot, which is
			// cleared of any tile an earlier search left there.
			m_MinFCost = 10000;
			m_CloseList[iCloseStackIndex] = null;
			int offsetOnX =0;
			int offsetOnY =0;
			
			
			
			//Down diagonal right
			offsetOnX = 1;	offsetOnY = 1;
			// Each block checks that x lies in [0, rows) and y in [0, columns) before reading the
			// matrix, so edge tiles simply have fewer neighbours.
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
					// Null cells and occupied tiles never become candidates; IsInClosedList
					// matches by coordinates, not by reference.
					if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
					{
						// All eight candidates pass the same write index, so they compete for one
						// slot.
						CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
				   	}
				}
			}
			
			//Down
			offsetOnX = 1;	offsetOnY = 0;
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
					if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
					{
						CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
				   	}
				}
			}
			
			//Down Diagonal left
			offsetOnX = 1;	offsetOnY = -1;
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
					if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
					{
						CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
				   	}
				}
			}
			
			//Middle right
			offsetOnX = 0;	offsetOnY = 1;
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
					if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
					{
						CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
				   	}
				}
			}
			
			//Middle left
			offsetOnX = 0;	offsetOnY = -1;
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
						if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
						{
							CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
					   	}
				}
			}
			
			
			//Up diagonal right
			offsetOnX = -1;	offsetOnY = 1;
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
					if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
					{
						CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
				   	}
				}
			}
			
			//Up
			offsetOnX = -1;	offsetOnY = 0;
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
					if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
					{
						CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
				   	}
				}
			}
			
			
			//Up diagonal left
			offsetOnX = -1;	offsetOnY = -1;
			if(actualTileAnalysed.x + offsetOnX < m_LevelMatrixRow && actualTileAnalysed.x + offsetOnX >= 0)
			{
				if(actualTileAnalysed.y + offsetOnY < m_LevelMatrixColumn && actualTileAnalysed.y + offsetOnY >= 0)
				{
					Tile actualEvaluationCell = m_LevelMatrix[actualTileAnalysed.x + offsetOnX,actualTileAnalysed.y + offsetOnY];
					if(actualEvaluationCell != null && !actualEvaluationCell.IsOccupied && !IsInClosedList(actualEvaluationCell))
					{
						CheckOnAdjacentCell(actualEvaluationCell, i_End, iCloseStackIndex);
				   	}
				}
			}
			
			// The winning neighbour, or the null set at the top of the step, becomes the tile
			// analysed next.
			actualTileAnalysed = m_CloseList[iCloseStackIndex];
			// No free, unvisited neighbour: the search ends at this dead end, which is then the
			// last tile of the returned path.
			if(actualTileAnalysed == null)
			{
				break;
			}
			// Index and size advance together; the loop limit Length - 2 stops at size 498 with
			// index 499, so the null written after the loop stays inside the 500 slots.
			iCloseStackIndex++;
			m_CloseListSize++;
			
		}
		
		// Reaching the end in 3 steps fills slots 0 to 3. The size then becomes 4, the number of
		// tiles of the path, and slot 4 is set to null as the terminator.
		m_CloseListSize = iCloseStackIndex;
		m_CloseList[m_CloseListSize] = null;
		
		return m_CloseList;
	}
	
	bool IsInClosedList(Tile i_Tile)
	{
		// Linear scan of the first m_CloseListSize slots, so each check costs more as the path
		// grows.
		for(int k = 0; k < m_CloseListSize; k++)
		{
			Tile actualCell = m_CloseList[k];
			if(actualCell.x == i_Tile.x && actualCell.y == i_Tile.y)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Scores one neighbour and makes it the step's candidate if its F is the lowest so far.
	/// </summary>
	void CheckOnAdjacentCell(Tile i_Actual, Tile i_End, int i_CloseListIndex)
	{
		//Cost of moving an horizontal or a verical movement
		int movementCost = 10;
		// Heuritic function cost to reach the cell
		int H = 10 * (Mathf.Abs(i_Actual.x - i_End.x) +
				      Mathf.Abs(i_Actual.y - i_End.y));
		
		// G is a flat 10, diagonal or not, and nothing accumulates, so F ranks neighbours only by
		// distance to the end: tile (3,4) with end (5,7) gives H = 10*(2+3) = 50 and F = 60, while
		// (4,5) gives H = 30 and F = 40.
		i_Actual.G = movementCost;
		i_Actual.H = H;
		i_Actual.F = H+movementCost;
		
		// The comparison is strict, so on equal F the neighbour checked first, in the order of the
		// blocks above, keeps the slot.
		if(i_Actual.F < m_MinFCost)
		{	
			m_MinFCost = i_Actual.F;
			m_CloseList[i_CloseListIndex] = i_Actual;
		}
	}
	
	/// <summary>
	/// Walks consecutive pairs and only logs those sharing a row or column; the array is returned
	/// as passed in.
	/// </summary>
	Tile[] OptimizePath(Tile[] i_Path, int i_PathLenght)
	{		
		Utils.Log("BEFORE");
		Utils.Log("i_Path "+i_Path);
		for(int k = 0; k < i_PathLenght+1; k++)
		{
			if(i_Path[k].x == i_Path[k+1].x ||
			   i_Path[k].y == i_Path[k+1].y)
			{
				Utils.Log("found on "+i_Path[k]+" == "+i_Path[k+1]);
			}
		}
		return i_Path;
	}
}
