/*
 * Plays the animation clip named after the given state, Idle or Excited.
 */
using UnityEngine;

public class TikiMan : MonoBehaviour
{
	public enum TikiState
	{
		Idle,
		Excited
	}
	
	public void ChangeState(TikiState state)
	{
		animation.Play(state.ToString());
	}
}
