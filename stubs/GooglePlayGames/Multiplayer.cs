// Stand-in for Google Play Games' turn-based multiplayer (GooglePlayGames.BasicApi.Multiplayer and
// PlayGamesPlatform.Instance.TurnBased): plain data classes for matches and invitations, kept as JSON files in
// <OnlineDir>/gpgs/matches so that two runs with different local users (Stubs.Settings.User) share one match,
// and the client calls over them for two-player matches. No network; callbacks are answered at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi.Multiplayer;

	/// <summary>The platform object, for what the game reaches through it: the turn-based client and signing out.</summary>
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		readonly TurnBasedClient turnBased = new TurnBasedClient();

		public static PlayGamesPlatform Instance { get { return instance; } }

		public TurnBasedClient TurnBased { get { return turnBased; } }

		/// <summary>Signs Social.localUser out.</summary>
		public void SignOut()
		{
			LocalUser user = Social.localUser as LocalUser;
			if (user != null)
				user.SignOut();
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public enum ParticipantStatus
	{
		NotInvitedYet,
		Invited,
		Joined,
		Declined,
		Left,
		Finished,
		Unresponsive,
		Unknown
	}

	public enum MatchOutcome
	{
		None,
		Win,
		Loss,
		Tie
	}

	public class Participant
	{
		public string ParticipantId { get; set; }
		/// <summary>The player's id: the Stubs.Settings.User of the run that plays it; empty while an automatch slot is open.</summary>
		public string PlayerId { get; set; }
		public string DisplayName { get; set; }
		public ParticipantStatus Status { get; set; }
		public MatchOutcome Outcome { get; set; }
		public int Placing { get; set; }
		public bool IsAutomatch { get; set; }

		public override string ToString()
		{
			return DisplayName + " (" + ParticipantId + ", " + Status + ")";
		}
	}

	public class TurnBasedMatch
	{
		public enum MatchStatus
		{
			Active,
			AutoMatching,
			Cancelled,
			Complete,
			Expired,
			Unknown,
			Deleted
		}

		public enum MatchTurnStatus
		{
			Complete,
			Invited,
			MyTurn,
			TheirTurn,
			Unknown
		}

		public string MatchId { get; set; }
		public byte[] Data { get; set; }
		public bool CanRematch { get; set; }
		public uint Variant { get; set; }
		public uint Version { get; set; }
		public uint AvailableAutomatchSlots { get; set; }
		public List<Participant> Participants { get; set; }
		/// <summary>The participant whose turn it is; null when nobody's (not started, or finished).</summary>
		public string PendingParticipantId { get; set; }
		public MatchStatus Status { get; set; }
		/// <summary>Id of the participant who created the match.</summary>
		public string CreatorParticipantId { get; set; }
		public DateTime LastUpdated { get; set; }

		public TurnBasedMatch()
		{
			Participants = new List<Participant>();
			Status = MatchStatus.Active;
			Variant = 0;
		}

		/// <summary>The participant of the local user (Stubs.Settings.User), or null.</summary>
		[JsonIgnore]
		public Participant Self
		{
			get { return ParticipantForPlayer(Stubs.Settings.User); }
		}

		[JsonIgnore]
		public string SelfParticipantId
		{
			get { Participant p = Self; return p == null ? null : p.ParticipantId; }
		}

		[JsonIgnore]
		public Participant PendingParticipant
		{
			get { return GetParticipant(PendingParticipantId); }
		}

		/// <summary>The match as the local user sees it.</summary>
		[JsonIgnore]
		public MatchTurnStatus TurnStatus
		{
			get
			{
				Participant self = Self;
				if (Status == MatchStatus.Complete || Status == MatchStatus.Cancelled || Status == MatchStatus.Expired || Status == MatchStatus.Deleted)
					return MatchTurnStatus.Complete;
				if (self == null)
					return MatchTurnStatus.Unknown;
				if (self.Status == ParticipantStatus.Invited)
					return MatchTurnStatus.Invited;
				if (PendingParticipantId != null && PendingParticipantId == self.ParticipantId)
					return MatchTurnStatus.MyTurn;
				return MatchTurnStatus.TheirTurn;
			}
		}

		public Participant GetParticipant(string participantId)
		{
			return participantId == null ? null : Participants.FirstOrDefault(p => p.ParticipantId == participantId);
		}

		public Participant ParticipantForPlayer(string playerId)
		{
			return playerId == null ? null : Participants.FirstOrDefault(p => p.PlayerId == playerId);
		}

		/// <summary>The first participant that is not the local user (the opponent in a two-player match), or null.</summary>
		public Participant Opponent()
		{
			string me = Stubs.Settings.User;
			return Participants.FirstOrDefault(p => p.PlayerId != me);
		}

		public override string ToString()
		{
			return "TurnBasedMatch " + MatchId + " " + Status + "/" + TurnStatus + " pending " + PendingParticipantId + " [" + string.Join(", ", Participants) + "]";
		}
	}

	public class Invitation
	{
		public enum InvType
		{
			RealTime,
			TurnBased,
			Unknown
		}

		public InvType InvitationType { get; set; }
		/// <summary>The id of the invitation; for a turn-based one, the id of its match.</summary>
		public string InvitationId { get; set; }
		public Participant Inviter { get; set; }
		public uint Variant { get; set; }

		public Invitation()
		{
			InvitationType = InvType.TurnBased;
		}

		public Invitation(InvType type, string id, Participant inviter, uint variant)
		{
			InvitationType = type;
			InvitationId = id;
			Inviter = inviter;
			Variant = variant;
		}

		public override string ToString()
		{
			return "Invitation " + InvitationId + " from " + Inviter;
		}
	}

	/// <summary>
	/// The shared folder of turn-based matches: one JSON file a match in &lt;OnlineDir&gt;/gpgs/matches.
	/// Every call reads the files afresh, so another run's changes are seen.
	/// </summary>
	public static class MatchStore
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			WriteIndented = true,
			Converters = { new JsonStringEnumConverter() }
		};

		public static string Folder
		{
			get { return Path.Combine(Stubs.Settings.OnlineDir, "gpgs", "matches"); }
		}

		public static string NewMatchId()
		{
			return "match-" + DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>Writes the match (Version goes up by one, LastUpdated is now).</summary>
		public static void Save(TurnBasedMatch match)
		{
			if (string.IsNullOrEmpty(match.MatchId))
				match.MatchId = NewMatchId();
			match.Version++;
			match.LastUpdated = DateTime.UtcNow;
			Directory.CreateDirectory(Folder);
			string file = FileOf(match.MatchId);
			string tmp = file + "." + Guid.NewGuid().ToString("N") + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(match, options));
			File.Move(tmp, file, true);
		}

		/// <summary>The match with this id, or null.</summary>
		public static TurnBasedMatch Load(string matchId)
		{
			if (string.IsNullOrEmpty(matchId))
				return null;
			string file = FileOf(matchId);
			if (!File.Exists(file))
				return null;
			try
			{
				return JsonSerializer.Deserialize<TurnBasedMatch>(File.ReadAllText(file), options);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static void Delete(string matchId)
		{
			string file = FileOf(matchId);
			if (File.Exists(file))
				File.Delete(file);
		}

		/// <summary>Every stored match, oldest update first.</summary>
		public static List<TurnBasedMatch> All()
		{
			List<TurnBasedMatch> list = new List<TurnBasedMatch>();
			if (!Directory.Exists(Folder))
				return list;
			foreach (string file in Directory.GetFiles(Folder, "*.json"))
			{
				TurnBasedMatch m = Load(Path.GetFileNameWithoutExtension(file));
				if (m != null)
					list.Add(m);
			}
			return list.OrderBy(m => m.LastUpdated).ToList();
		}

		/// <summary>The matches in which this player takes part (any participant status).</summary>
		public static List<TurnBasedMatch> ForPlayer(string playerId)
		{
			return All().Where(m => m.ParticipantForPlayer(playerId) != null).ToList();
		}

		/// <summary>The invitations waiting for this player: matches where the player's participant is Invited.</summary>
		public static List<Invitation> InvitationsFor(string playerId)
		{
			List<Invitation> list = new List<Invitation>();
			foreach (TurnBasedMatch m in All())
			{
				Participant p = m.ParticipantForPlayer(playerId);
				if (p == null || p.Status != ParticipantStatus.Invited || m.Status != TurnBasedMatch.MatchStatus.Active)
					continue;
				Participant inviter = m.GetParticipant(m.CreatorParticipantId) ?? m.Participants.FirstOrDefault(x => x.PlayerId != playerId);
				list.Add(new Invitation(Invitation.InvType.TurnBased, m.MatchId, inviter, m.Variant));
			}
			return list;
		}

		static string FileOf(string matchId)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
				matchId = matchId.Replace(c, '_');
			return Path.Combine(Folder, matchId + ".json");
		}
	}

	/// <summary>
	/// Two-player turn-based matches of the local user (Stubs.Settings.User, signed in through Social.localUser) over
	/// MatchStore. A new match has the creator (p_1, whose turn it is) and a second participant (p_2): a player not
	/// invited yet, who is invited when the turn passes to them, or an open automatch slot, which a quick match of
	/// another player fills once the turn has passed to it. Every call fails (false, null) for a user not signed in.
	/// </summary>
	public class TurnBasedClient
	{
		static string Me
		{
			get { return Stubs.Settings.User; }
		}

		static bool SignedIn
		{
			get { return Social.localUser.authenticated; }
		}

		/// <summary>Joins a match whose turn has passed to an open automatch slot, or creates one with an open slot.</summary>
		public void CreateQuickMatch(uint minOpponents, uint maxOpponents, uint variant, Action<bool, TurnBasedMatch> callback)
		{
			if (!SignedIn)
			{
				callback(false, null);
				return;
			}
			TurnBasedMatch match = MatchStore.All().FirstOrDefault(m => m.Status == TurnBasedMatch.MatchStatus.Active && m.Variant == variant
				&& m.Self == null && m.PendingParticipant != null && m.PendingParticipant.IsAutomatch && string.IsNullOrEmpty(m.PendingParticipant.PlayerId));
			if (match == null)
			{
				callback(true, Create(variant, null));
				return;
			}
			Participant slot = match.PendingParticipant;
			slot.PlayerId = Me;
			slot.DisplayName = Social.localUser.userName;
			slot.Status = ParticipantStatus.Joined;
			match.AvailableAutomatchSlots--;
			MatchStore.Save(match);
			callback(true, match);
		}

		/// <summary>The screen where the player picks the rival: here the first other user who has signed in on this
		/// folder, or an open automatch slot when there is none.</summary>
		public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, Action<bool, TurnBasedMatch> callback)
		{
			if (!SignedIn)
			{
				callback(false, null);
				return;
			}
			callback(true, Create(variant, LocalSocialPlatform.Players().FirstOrDefault(p => p != Me)));
		}

		static TurnBasedMatch Create(uint variant, string opponent)
		{
			TurnBasedMatch match = new TurnBasedMatch { Variant = variant, CreatorParticipantId = "p_1", PendingParticipantId = "p_1" };
			match.Participants.Add(new Participant { ParticipantId = "p_1", PlayerId = Me, DisplayName = Social.localUser.userName, Status = ParticipantStatus.Joined });
			match.Participants.Add(new Participant { ParticipantId = "p_2", PlayerId = opponent ?? "", DisplayName = opponent ?? "", Status = ParticipantStatus.NotInvitedYet, IsAutomatch = opponent == null });
			match.AvailableAutomatchSlots = opponent == null ? 1u : 0u;
			MatchStore.Save(match);
			return match;
		}

		/// <summary>The invitations waiting for the local user.</summary>
		public void GetAllInvitations(Action<Invitation[]> callback)
		{
			callback(SignedIn ? MatchStore.InvitationsFor(Me).ToArray() : new Invitation[0]);
		}

		/// <summary>The matches the local user has joined, in any status (not those he is only invited to).</summary>
		public void GetAllMatches(Action<TurnBasedMatch[]> callback)
		{
			callback(SignedIn ? MatchStore.ForPlayer(Me).Where(m => m.Self.Status != ParticipantStatus.Invited && m.Self.Status != ParticipantStatus.Declined).ToArray() : new TurnBasedMatch[0]);
		}

		/// <summary>Accepts an invitation: the local user joins its match.</summary>
		public void AcceptInvitation(string invitationId, Action<bool, TurnBasedMatch> callback)
		{
			TurnBasedMatch match = MatchStore.Load(invitationId);
			if (!SignedIn || match == null || match.Status != TurnBasedMatch.MatchStatus.Active || match.Self == null || match.Self.Status != ParticipantStatus.Invited)
			{
				callback(false, null);
				return;
			}
			match.Self.Status = ParticipantStatus.Joined;
			MatchStore.Save(match);
			callback(true, match);
		}

		/// <summary>Passes the turn on the local user's turn: stores data and makes pendingParticipantId the one to play
		/// (a player not invited yet is invited now).</summary>
		public void TakeTurn(TurnBasedMatch match, byte[] data, string pendingParticipantId, Action<bool> callback)
		{
			TurnBasedMatch stored = OnMyTurn(match);
			Participant next = stored == null ? null : stored.GetParticipant(pendingParticipantId);
			if (next == null)
			{
				Answer(callback, false);
				return;
			}
			stored.Data = data;
			stored.PendingParticipantId = pendingParticipantId;
			if (next.Status == ParticipantStatus.NotInvitedYet && !next.IsAutomatch)
				next.Status = ParticipantStatus.Invited;
			MatchStore.Save(stored);
			Answer(callback, true);
		}

		/// <summary>Ends the match on the local user's turn: stores data and each participant's Outcome as set on the
		/// given match; the local user's participant is Finished, the others acknowledge later.</summary>
		public void Finish(TurnBasedMatch match, byte[] data, Action<bool> callback)
		{
			TurnBasedMatch stored = OnMyTurn(match);
			if (stored == null)
			{
				Answer(callback, false);
				return;
			}
			foreach (Participant p in stored.Participants)
				p.Outcome = match.GetParticipant(p.ParticipantId).Outcome;
			stored.Self.Status = ParticipantStatus.Finished;
			stored.Data = data;
			stored.Status = TurnBasedMatch.MatchStatus.Complete;
			stored.PendingParticipantId = null;
			MatchStore.Save(stored);
			Answer(callback, true);
		}

		/// <summary>The local user has seen the result of a finished match: his participant turns Finished.</summary>
		public void AcknowledgeFinished(TurnBasedMatch match, Action<bool> callback)
		{
			TurnBasedMatch stored = MatchStore.Load(match.MatchId);
			if (!SignedIn || stored == null || stored.Status != TurnBasedMatch.MatchStatus.Complete || stored.Self == null)
			{
				Answer(callback, false);
				return;
			}
			stored.Self.Status = ParticipantStatus.Finished;
			MatchStore.Save(stored);
			Answer(callback, true);
		}

		/// <summary>Cancels an active match of the local user, for every participant.</summary>
		public void Cancel(TurnBasedMatch match, Action<bool> callback)
		{
			TurnBasedMatch stored = MatchStore.Load(match.MatchId);
			if (!SignedIn || stored == null || stored.Status != TurnBasedMatch.MatchStatus.Active || stored.Self == null)
			{
				Answer(callback, false);
				return;
			}
			stored.Status = TurnBasedMatch.MatchStatus.Cancelled;
			stored.PendingParticipantId = null;
			MatchStore.Save(stored);
			Answer(callback, true);
		}

		/// <summary>The stored match when it is active and the local user's turn, or null.</summary>
		static TurnBasedMatch OnMyTurn(TurnBasedMatch match)
		{
			TurnBasedMatch stored = MatchStore.Load(match.MatchId);
			if (!SignedIn || stored == null || stored.TurnStatus != TurnBasedMatch.MatchTurnStatus.MyTurn)
				return null;
			return stored;
		}

		static void Answer(Action<bool> callback, bool ok)
		{
			if (callback != null)
				callback(ok);
		}
	}
}
