/*
 * Holds one match's saved data (both scores, a state string, the opponent's display name) plus the
 * Google Play Games invitation and turn-based match objects, either of which may be null.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

public class MatchSaved{

	public int myScore;
	public string estado;
	public string displayName_Opponent;

	public int theirScore;

	public Invitation invitationSaved;
	public TurnBasedMatch matchSaved;

	/// <summary>
	/// Every parameter is optional, so a bare call gives zero scores, empty strings and null
	/// invitation and match.
	/// </summary>
	public MatchSaved(int auxMyScore = 0, string auxEstado = "", string auxDisplay_Name = "", int theirScore = 0, Invitation auxInvitationSaved = null, TurnBasedMatch auxMatchSaved = null){
		this.myScore = auxMyScore;
		this.estado = auxEstado;
		this.displayName_Opponent = auxDisplay_Name;
		// The parameter shares the field's name, so "this." is needed here; without it the
		// parameter would be assigned to itself.
		this.theirScore = theirScore;
		this.invitationSaved = auxInvitationSaved;
		this.matchSaved = auxMatchSaved;
	}
}
