/*
 * Checks the rules beneath the jobs: the cash needed to buy a mode, team choice in a friendly,
 * goals counted once, where play restarts offline and online, and how ball messages set match
 * state. Each test starts from Play's fresh state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class RuleTests : Play {

	[Fact]
	public void Too_little_cash_buys_nothing_and_hides_play() {
		// Four presses give 400 cash, too little for Hard, so the purchase writes Insufficient
		// Cash, hides play_Btn even though Easy was chosen, and keeps the lock.
		EarnCash(4);
		Open("Mode", "click Mode Easy", "click Mode Purchase_Hard");
		Assert.Equal("Insufficient Cash", Get<Text>("Mode_text").text);
		Assert.False(Shown("play_Btn"));
		Assert.Equal(400, Cash);
		Assert.False(Get<Button>("Hard_Mode_Btn").interactable);
		Assert.True(Shown("Hard_Lock"));
	}

	[Fact]
	public void In_a_friendly_a_side_steps_past_the_other_sides_team() {
		// The shields run Italy, EEUU, Germany, France, as JobTests shows, but in a friendly one
		// local Up from Italy skips the visitors' EEUU to reach Germany, and the visitors' Up from
		// EEUU skips Germany to reach France.
		Open("SelectTeam", "kind Friendly", "click LocalShield Up");
		Assert.Equal("Germany", PlayerPrefs.GetString("Local"));
		Run("click VisitShield Up");
		Assert.Equal("France", PlayerPrefs.GetString("Visit"));
	}

	[Fact]
	public void Offline_the_visitors_score_in_the_local_goal_once_and_the_local_keeper_restarts() {
		// A second hit on the same goal adds nothing, and a visitors' goal pays no cash.
		Open("Football_Match", "wait 0.1", "hit GoalLocal", "hit GoalLocal", "wait 0.1");
		Assert.Equal(0, Game.score_local);
		Assert.Equal(1, Game.score_visiting);
		Assert.Equal(0, Cash);
		Assert.Equal(Player.Player_State.CELEBRATION, Get<Player>("Visit_2").state);
		Assert.Equal(Player.Player_State.SAD, Get<Player>("Local_2").state);

		Run("wait 4.1");
		Assert.Equal(GoalKeeper.GoalKeeper_State.PASS_HAND, Get<GoalKeeper>("GoalKeeper").state);
		Assert.Same(GameObject.Find("GoalKeeper"), Game.Ball.owner);
	}

	[Fact]
	public void Online_the_goals_tag_decides_who_scores_once_and_the_ball_restarts_on_the_conceding_side() {
		// Online, the scorer comes from the goal's tag and no cash is paid; after the restart the
		// ball sits at z -10 when the locals scored and at +10 when the visitors did.
		Run("kind Online", "online");
		Open("Football_Match", "wait 0.1", "hit GoalVisit", "hit GoalVisit", "wait 0.1");
		Assert.Equal(1, Game.score_local);
		Assert.Equal(CoreGame.InGameState.GOAL, Game.GetState());
		Assert.Equal(0, Cash);

		Run("wait 4.1");
		Assert.Equal(-10f, Game.Ball.transform.position.z);
		Assert.Equal(CoreGame.InGameState.PLAYING, Game.GetState());
		Run("hit GoalLocal", "wait 4.2");
		Assert.Equal(1, Game.score_visiting);
		Assert.Equal(10f, Game.Ball.transform.position.z);
	}

	[Fact]
	public void The_end_of_an_online_match_saves_the_score_and_leaves_the_room() {
		Run("kind Online", "online");
		// 202 seconds ends the online match, which saves the visitors' 1 under ScoreVisit and
		// leaves the room.
		Open("Football_Match", "wait 0.1", "hit GoalLocal", "wait 202");
		Assert.Equal("MainMenu", Scene);
		Assert.False(PhotonNetwork.connected);
		Assert.Equal(1, PlayerPrefs.GetInt("ScoreVisit"));
	}

	[Fact]
	public void Ball_messages_set_the_score_state_and_clock_on_the_client_that_receives_them() {
		Run("kind Online", "online");
		Open("Football_Match", "wait 0.1");
		// Calling the ball's RPC methods directly sets the scores and minutes on this client;
		// timeToChangeState is set to 5 first, so the test shows that ChangeStateInGame resets it
		// to 0.
		Game.Ball.SetScorerRPC(2, 3);
		Game.Ball.SetTimeRPC(77);
		Assert.Equal(2, Game.score_local);
		Assert.Equal(3, Game.score_visiting);
		Assert.Equal(77, Game.scorerTime.minutes);

		Game.timeToChangeState = 5f;
		Game.Ball.ChangeStateInGame(CoreGame.InGameState.PRE_GOAL);
		Assert.Equal(CoreGame.InGameState.PRE_GOAL, Game.GetState());
		Assert.Equal(0f, Game.timeToChangeState);
	}
}
