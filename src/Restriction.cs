using UnityEngine;

/// <summary>
/// Per-level move budget per constraint plus an overall move cap and energy ceilings.
/// </summary>
public class Restriction
{
	private int[] originalMovesAvailable;

	public Restriction(	int tMoves,
						int vMoves,
						int pMoves,
						int sMoves,
						int uMoves, 
						int maxTotal, 
						float maxQ, 
						float maxW, 
						float maxE)
	{
		//Start the original with the tool constraints
		originalMovesAvailable = new int[] {tMoves, vMoves, pMoves, sMoves, uMoves};

		// Cloned so moves spent during play never alter the originals that reset restores.
		movesAvailable = (int[])originalMovesAvailable.Clone();

		//Set how many moves the user has
		movesLeft = maxTotal;
		maxMoves = maxTotal;

		//Max energies
		maxHeat = maxQ;
		maxWork = maxW;
		maxEnergy = maxE;
	}

	//The number of moves remaining
	public int movesLeft{get; private set;}
	public int maxMoves{get; private set;}
	
	//The number of moves user has made
	public int movesMade{get; private set;}

	public int[] movesAvailable{get; private set;}

	//Restrictions on how much Q and W each level can support
	   //If total energy exceed this amount the level is failed
	public float maxHeat{get; private set;}
	public float maxWork{get; private set;}	
	public float maxEnergy{get; private set;}

	//Reset all the restriction back to it's original state
	public void reset()
	{
		movesLeft = maxMoves;
		movesMade = 0;

		//Assign all original back to movesAvailable
		movesAvailable = (int[])originalMovesAvailable.Clone();
	}

	public bool MoveAvailable(Constraint constraint)
	{
		//The component for that particular constraint
		if(constraint == Constraint.unknown)
			return false;

		// The moves array holds five entries, so constraints past internalEnergy would index out
		// of range; unknown is screened out first.
		return movesAvailable[(int)constraint] != 0 && movesLeft != 0;
	}

	public bool MakeMove(Constraint constraint)
	{
		//No More Moves of this type
		if(movesAvailable[(int)constraint] == 0 || movesLeft == 0)
			return false;


		//Only decement if it's finite(not - 1)
		if(movesAvailable[(int)constraint] > 0)
			movesAvailable[(int)constraint]--;
		
		// movesLeft below zero is likewise treated as unlimited and left unchanged.
		if(movesLeft > 0)
			movesLeft--;

		movesMade++;

		return true;
	}
}
