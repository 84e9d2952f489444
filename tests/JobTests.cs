/*
 * Walks through the game as a player meets it, one Fact per feature. Each test opens a scene with
 * Open and drives it with typed commands such as wait, type, click, key, hit and move. Timings are
 * pinned by pairs of waits that fall on either side of a threshold, so a scene change is asserted
 * both as not yet done and as done. Cash is earned through EarnCash, which presses the overlay's P
 * key during a match, and is read back from the Cash preference.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game does, in the order a player meets them.</summary>
public class JobTests : Play {

	[Fact]
	public void Splash_opens_name_entry_the_first_time_and_the_menu_once_a_name_is_saved() {
		// The splash lasts between 3.9 and 4.1 seconds: it is still Splash after 3.9 and NameScene
		// after 4.1 while no name is saved.
		Open("Splash", "wait 3.9");
		Assert.Equal("Splash", Scene);
		Run("wait 0.2");
		Assert.Equal("NameScene", Scene);

		// The 2.1 second wait covers name entry's own delayed switch, which the next test times,
		// before Splash is reopened; with a name now saved, the same wait leads to MainMenu.
		Run("type Alex", "click Name Setter_Click", "wait 2.1");
		Open("Splash", "wait 4.1");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Name_entry_saves_the_name_locks_the_field_and_opens_the_menu_two_seconds_later() {
		Open("NameScene", "wait 0.1");
		// Setter_Btn appears only once the field holds text, and is checked 0.1 seconds after each
		// change.
		Assert.False(Shown("Setter_Btn"));
		Run("type Alex", "wait 0.1");
		Assert.True(Shown("Setter_Btn"));

		// Typing Bob after the click shows that the field is locked: the preference, the label and
		// the field all still hold Alex.
		Run("click Name Setter_Click", "type Bob");
		Assert.Equal("Alex", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal("Alex", Get<Text>("Player_Name").text);
		Assert.Equal("Alex", Get<InputField>("InputField").text);
		// The switch to MainMenu falls between 1.8 and 2.1 seconds after the click, and Setter_Btn
		// is already hidden before it happens.
		Run("wait 1.8");
		Assert.False(Shown("Setter_Btn"));
		Assert.Equal("NameScene", Scene);
		Run("wait 0.3");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Sound_buttons_mute_and_unmute_and_other_scenes_start_at_that_volume() {
		// Muting swaps which sound button is shown and sets the listener volume to 0; opening Mode
		// afterwards shows that the muted volume carries into another scene.
		Open("MainMenu", "click Menu SoundsOff");
		Assert.True(Shown("Sound_On_Btn"));
		Assert.False(Shown("Sound_Off_Btn"));
		Assert.Equal(0, AudioListener.volume);
		Open("Mode", "wait 0.1");
		Assert.Equal(0, AudioListener.volume);

		Open("MainMenu", "click Menu SoundsOn");
		Assert.False(Shown("Sound_On_Btn"));
		Assert.True(Shown("Sound_Off_Btn"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void Scoreboard_shows_the_saved_name_and_the_last_match_score() {
		// One hit on the visitors' goal scores for the local side, and 202 seconds is enough for
		// the Friendly to end and return to MainMenu, so the scoreboard reads 1 to 0 under the
		// saved name.
		Open("NameScene", "type Alex", "click Name Setter_Click");
		Open("Football_Match", "kind Friendly", "wait 0.1", "hit GoalVisit", "wait 202");
		Assert.Equal("MainMenu", Scene);

		Run("click Menu ShowScoreBoard");
		Assert.Equal("Alex", Get<Text>("player_Name").text);
		Assert.Equal("1", Get<Text>("player_High_Score").text);
		Assert.Equal("0", Get<Text>("opponent_High_Score").text);
		Run("click Menu HideScoreBoard");
		Assert.False(Shown("Score_Board"));
	}

	[Fact]
	public void Rate_and_privacy_open_their_pages_and_escape_quits() {
		Open("MainMenu", "wait 0.1");
		// Printed captures the console, where OpenURL appears; the privacy click carries its
		// address as an extra argument, and that exact address must be opened.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.football", Printed("click Menu Rate_Us"));
		Assert.Contains("OpenURL https://example.com/privacy", Printed("click Menu PrivacyBtn https://example.com/privacy"));
		// quit is checked false first, so the test shows that Escape is what sets it.
		Assert.False(Engine.quit);
		Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Easy_sets_the_mode_and_its_text_and_shows_play() {
		Open("Mode", "wait 0.1");
		// play_Btn stays hidden until a mode is chosen; Easy sets mode 1, with 0 meaning that none
		// is chosen.
		Assert.False(Shown("play_Btn"));
		Run("click Mode Easy");
		Assert.Equal(1, GameManager.Instance.Mode);
		Assert.Equal("Easy Mode", Get<Text>("Mode_text").text);
		Assert.True(Shown("play_Btn"));
	}

	[Fact]
	public void A_locked_mode_is_bought_with_250_cash_and_then_starts_unlocked() {
		Open("Mode", "wait 0.1");
		// Clicking the locked Medium button only prints that it is not interactable and leaves the
		// mode at 0.
		Assert.Contains("Medium_Mode_Btn is not interactable", Printed("click Mode Medium"));
		Assert.Equal(0, GameManager.Instance.Mode);

		// Three presses of P give 300 cash; buying Medium at 250 leaves 50, shown in the
		// preference and in Cash_Text.
		EarnCash(3);
		Open("Mode", "click Mode Purchase_Medium");
		Assert.Equal(50, Cash);
		Assert.Equal("50", Get<Text>("Cash_Text").text);
		Assert.True(Get<Button>("Medium_Mode_Btn").interactable);
		Assert.False(Shown("Med_Lock"));

		// Reopening Mode shows that the purchase persists: the button starts interactable with no
		// lock, and Medium then sets mode 2.
		Open("Mode", "wait 0.1");
		Assert.True(Get<Button>("Medium_Mode_Btn").interactable);
		Assert.False(Shown("Med_Lock"));
		Run("click Mode Medium");
		Assert.Equal(2, GameManager.Instance.Mode);
	}

	[Fact]
	public void Play_loads_the_match_about_four_seconds_later_and_back_returns_to_the_menu() {
		Open("Mode", "click Mode Easy", "click Mode Play");
		// Loading shows at once, and the match loads between 3.8 and 4.2 seconds later.
		Assert.True(Shown("Loading"));
		Run("wait 3.8");
		Assert.Equal("Mode", Scene);
		Run("wait 0.4");
		Assert.Equal("Football_Match", Scene);

		Open("Mode", "click Mode Back");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Team_arrows_wrap_round_the_eight_teams_save_the_choice_and_paint_the_players() {
		// The local shield starts on Italy, and each Up moves one team along, so three Ups reach
		// France and one Down returns to Germany; Local is saved each time while Visit keeps EEUU.
		Open("SelectTeam", "wait 0.1");
		Assert.Equal("Italy", Get<Image>("LocalShield").sprite.name);
		Run("click LocalShield Up", "click LocalShield Up", "click LocalShield Up");
		Assert.Equal("France", Get<Image>("LocalShield").sprite.name);
		Assert.Equal("France", PlayerPrefs.GetString("Local"));
		// A team change plays the shield's particles and repaints all three preview players, here
		// with France's blue of 149/255 and an unlit red of 1.
		Assert.True(Get<ParticleSystem>("LocalShield").isPlaying);
		foreach (string mesh in new[] { "Local_Player1", "Local_Player2", "Local_Player3" }) {
			Material[] kit = Get<SkinnedMeshRenderer>(mesh).materials;
			Assert.Equal(149 / 255f, kit[0].GetColor("_Color").b, 3);
			Assert.Equal(1f, kit[1].GetColor("_UnlitColor").r, 3);
		}

		Run("click LocalShield Down");
		Assert.Equal("Germany", PlayerPrefs.GetString("Local"));
		Assert.Equal("EEUU", PlayerPrefs.GetString("Visit"));
	}

	[Fact]
	public void Labels_and_shirt_follow_the_shield_and_the_flag_label_is_set_at_load() {
		Open("SelectTeam", "wait 0.1");
		// Flag_Name is set to Spain at load, while Local_Name and the Shirt material follow the
		// shield, becoming Argentina after one Down from Italy.
		Assert.Equal("Spain", Get<Text>("Flag_Name").text);
		Assert.Equal("EEUU", Get<Text>("Visit_Name").text);
		Assert.Equal("Italy", Get<Text>("Local_Name").text);
		Assert.Equal("Italy", Get<Renderer>("Shirt").material.name);

		Run("click LocalShield Down", "wait 0.1");
		Assert.Equal("Argentina", Get<Text>("Local_Name").text);
		Assert.Equal("Argentina", Get<Renderer>("Shirt").material.name);
	}

	[Fact]
	public void Match_setup_gives_the_players_their_team_files_and_hard_turns_on_the_camera_child() {
		// Five presses give 500 cash, enough for Hard, where RuleTests shows that 400 is not; the
		// Down picks Argentina for the local side.
		EarnCash(5);
		Open("Mode", "click Mode Purchase_Hard", "click Mode Hard");
		Open("SelectTeam", "kind Friendly", "click LocalShield Down");
		Open("Football_Match", "wait 0.1");

		// Local index 3 is the attacker, and its speed, name, shirt green and number texture come
		// from the chosen team.
		Player striker = Game.playersLocal[3];
		Assert.Equal(Player.TypePlayer.ATTACKER, striker.type);
		Assert.Equal(7f, striker.Speed);
		Assert.Equal("Bram Ibarra", striker.Name);
		Material shirt = striker.GetComponentInChildren<SkinnedMeshRenderer>().materials[0];
		Assert.Equal(170 / 255f, shirt.GetColor("_Color").g, 3);
		Assert.Equal("9", shirt.GetTexture("_DetailMaskTex").name);
		Assert.Equal(Player.TypePlayer.DEFENDER, Game.playersVisit[0].type);
		Assert.Equal(49 / 255f, Game.playersVisit[0].GetComponentInChildren<SkinnedMeshRenderer>().materials[1].GetColor("_Color").g, 3);

		// Hard mode shows Hard_View, and starting a match saves NeverPlayed as Yes.
		Assert.True(Shown("Hard_View"));
		Assert.Equal("Yes", PlayerPrefs.GetString("NeverPlayed"));
	}

	[Fact]
	public void A_goal_scores_pays_and_restarts_from_the_conceding_keepers_throw() {
		// A hit on the visitors' goal one second in gives the local side a goal and 10 cash, plays
		// both goal sounds, sets the locals celebrating and the visitors sad, and rests the
		// opposing keeper.
		Open("Football_Match", "wait 1", "hit GoalVisit", "wait 0.1");
		Assert.Equal(1, Game.score_local);
		Assert.Equal(10, Cash);
		Assert.True(Get<AudioSource>("GoalVisit").isPlaying);
		Assert.True(Get<AudioSource>("Goal_Sound").isPlaying);
		Assert.Equal(Player.Player_State.CELEBRATION, Get<Player>("Local_1").state);
		Assert.Equal(Player.Player_State.SAD, Get<Player>("Visit_1").state);
		Assert.True(Get<Animation>("Visit_1").IsPlaying("sad"));
		Assert.Equal(GoalKeeper.GoalKeeper_State.RESTING, Get<GoalKeeper>("GoalKeeper_Opponent").state);

		// About four seconds after the goal, the conceding keeper holds the ball kinematically,
		// play resumes, and every player is in MOVE_AUTOMATIC within 1 unit of its initial
		// position.
		Run("wait 4.1");
		GoalKeeper keeper = Get<GoalKeeper>("GoalKeeper_Opponent");
		Rigidbody ball = Get<Rigidbody>("Ball");
		Assert.Equal(GoalKeeper.GoalKeeper_State.PASS_HAND, keeper.state);
		Assert.Same(keeper.gameObject, Game.Ball.owner);
		Assert.True(ball.isKinematic);
		Assert.Equal(CoreGame.InGameState.PLAYING, Game.GetState());
		foreach (Player player in Game.playersLocal.Concat(Game.playersVisit)) {
			Assert.Equal(Player.Player_State.MOVE_AUTOMATIC, player.state);
			Assert.True((player.transform.position - player.initialPosition).magnitude < 1f);
		}

		// 1.1 seconds later the keeper has thrown the ball, which is no longer kinematic and moves
		// toward negative z at more than 10 units a second.
		Run("wait 1.1");
		Assert.Equal(GoalKeeper.GoalKeeper_State.RESTING, keeper.state);
		Assert.Null(Game.Ball.owner);
		Assert.False(ball.isKinematic);
		Assert.True(ball.velocity.z < -10f);
	}

	[Fact]
	public void The_clock_counts_a_minute_a_second_and_the_whistle_follows_the_mode() {
		Open("Mode", "click Mode Easy");
		// One game minute passes each second, so 10.5 seconds shows minute 10 and the text 0 - 0
		// 10'.
		Open("Football_Match", "wait 10.5");
		Assert.Equal(10, Get<ScorerTimeHUD>("ScorerTime").minutes);
		Assert.Equal("0 - 0   10'", Get<Text>("ScorerTime").text);

		AudioSource whistle = Get<AudioSource>("Main Camera");
		// In Easy the whistle starts between 50.5 and 51.5 seconds in, looping finalSound on the
		// main camera.
		Run("wait 40");
		Assert.False(whistle.isPlaying);
		Run("wait 1");
		Assert.True(whistle.isPlaying);
		Assert.True(whistle.loop);
		Assert.Same(Game.finalSound, whistle.clip);
	}

	[Fact]
	public void Online_match_spawns_networked_players_and_ball_and_ends_when_the_other_player_leaves() {
		// After the online command, the match spawns eight networked players tagged PlayerTeam1 in
		// place of Local_1, each taking its type, x position and number from CoreGame's online
		// tables, and one ball named Ball_Online.
		Run("kind Online", "online");
		Open("Football_Match", "wait 0.1");
		GameObject[] players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
		Assert.Equal(8, players.Length);
		Assert.False(Shown("Local_1"));
		for (int i = 0; i < 8; i++) {
			Assert.NotNull(players[i].GetComponent<PhotonView>());
			Assert.Equal(Game.onlineTypePlayers[i], players[i].GetComponent<Player>().type);
			Assert.Equal(Game.onlinePostionPlayers[i].x, players[i].GetComponent<Player>().initialPosition.x);
			Material shirt = players[i].GetComponentInChildren<SkinnedMeshRenderer>().materials[0];
			Assert.Equal(200 / 255f, shirt.GetColor("_Color").r, 3);
			Assert.Equal(Game.onlineNumbers[i], shirt.GetTexture("_DetailMaskTex").name);
		}
		Assert.Single(GameObject.FindGameObjectsWithTag("Ball"));
		Assert.Equal("Ball_Online", Game.Ball.gameObject.name);

		// The disconnect message sent to the main camera ends the match: the game returns to
		// MainMenu and PhotonNetwork is disconnected.
		Run("click \"Main Camera\" OnPhotonPlayerDisconnected");
		Assert.Equal("MainMenu", Scene);
		Assert.False(PhotonNetwork.connected);
	}

	[Fact]
	public void A_keeper_far_from_its_area_walks_back_to_where_it_started() {
		// Moved to z -40, the keeper is already below -40 after 0.1 seconds and rests exactly at
		// -48 within 2.5 seconds.
		Open("Football_Match", "wait 0.1", "move GoalKeeper 0 0 -40", "wait 0.1");
		GoalKeeper keeper = Get<GoalKeeper>("GoalKeeper");
		Assert.Equal(GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER, keeper.state);
		Assert.True(keeper.transform.position.z < -40f);

		Run("wait 2.5");
		Assert.Equal(GoalKeeper.GoalKeeper_State.RESTING, keeper.state);
		Assert.Equal(-48f, keeper.transform.position.z);
	}

	[Fact]
	public void The_spring_pushes_the_ball_back_and_nothing_else() {
		// Hitting Post sets the ball's z velocity to -35; the same message with a player as the
		// other object leaves that velocity unchanged.
		Open("Football_Match", "wait 0.1", "hit Post");
		Rigidbody ball = Get<Rigidbody>("Ball");
		Assert.Equal(-35f, ball.velocity.z, 3);

		GameObject.Find("Post").SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Local_1"), rigidbody = ball });
		Assert.Equal(-35f, ball.velocity.z, 3);
	}

	[Fact]
	public void The_shooting_test_resets_kicks_and_fires_the_ball_at_the_target_every_cycle() {
		// Each cycle puts the ball at z -35, starts the shoot animation by 2.1 seconds, and by 2.4
		// seconds plays the kick sound and fires the ball toward negative z at more than 15.
		Open("ShootTest", "wait 0.1");
		Transform ball = GameObject.Find("Ball").transform;
		Assert.Equal(-35f, ball.position.z);
		Run("wait 2.1");
		Assert.True(Get<Animation>("Kicker").IsPlaying("shoot"));
		Assert.False(Get<AudioSource>("Kicker").isPlaying);

		Run("wait 0.3");
		Assert.True(Get<AudioSource>("Kicker").isPlaying);
		Assert.True(Get<Rigidbody>("Ball").velocity.z < -15f);

		// The ball is moved aside, and 4.1 seconds later it is back at -35 with no z velocity.
		Run("move Ball 5 0 0", "wait 4.1");
		Assert.Equal(-35f, ball.position.z);
		Assert.Equal(0f, Get<Rigidbody>("Ball").velocity.z);
	}

	[Fact]
	public void The_overlay_shows_cash_pauses_and_shows_each_result_panel() {
		// One P press shows 100 cash, and Pause freezes the clock and sets timeScale to 0 for two
		// seconds of waiting.
		Open("Football_Match", "key P", "wait 0.1");
		Assert.Equal("100", Get<Text>("Cash_Text").text);

		Run("click UI Pause_Btn");
		int minute = Get<ScorerTimeHUD>("ScorerTime").minutes;
		Run("wait 2");
		Assert.Equal(minute, Get<ScorerTimeHUD>("ScorerTime").minutes);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("0", Get<Text>("Player_Score1").text);
		Run("click UI Resume_Btn");
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1, Time.timeScale);

		// Success adds 100 cash, from 100 to 200, and mutes the listener; Fail and Draw each show
		// their own panel.
		Run("click UI Success");
		Assert.Equal("0", Get<Text>("Opponent_Score3").text);
		Assert.Equal(200, Cash);
		Assert.Equal(0, AudioListener.volume);
		Run("click UI Fail", "click UI Draw");
		Assert.True(Shown("FailPanel"));
		Assert.True(Shown("DrawPanel"));

		// Replay reloads the match without the success panel, and Home leads to Splash rather than
		// MainMenu.
		Run("click UI Replay");
		Assert.Equal("Football_Match", Scene);
		Assert.False(Shown("SuccesspanelPanel"));
		Run("click UI Home");
		Assert.Equal("Splash", Scene);
	}
}
