/*
 * Turns queued puzzle events into on-screen effects, popup menus and modal overlays for the puzzle
 * screen, and reports progress to the platform's Social leaderboards and achievements. Each frame,
 * Update drains PuzzleEvent and routes every hash by its "name" entry to a handler. The handlers
 * spawn prefabs loaded in Start as children of this layer, mapping puzzle coordinates through
 * puzzle_space_to_local_space. Fields carry state between events: is_exclusive pauses the queue
 * while a modal overlay is open, monster_damaged and monster_dead_state order the damage, heal and
 * death effects, and piece_slime_scale passes the last exp or damage size on to slimes. Delayed
 * steps are scheduled with Invoke by method name, so those methods must keep their names.
 */
using FiveRocksUnity;
using System;
using System.Text;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// Effect layer that owns every transient effect object it creates: each one is parented to this
/// transform, so its local space is the coordinate system that all positions in the class end up
/// in.
/// </summary>
[Serializable]
public class PuzzleEffectLayer : MenuMonoBehaviour
{
	/// <summary>
	/// Prefab templates, each loaded once in Start from a fixed Resources path and cloned by the
	/// handlers; they are not instances in the scene.
	/// </summary>
	protected GameObject broken_smoke_prefab;
	protected GameObject broken_piece_prefab;
	protected GameObject explosion_prefab;
	protected GameObject piece_particle_prefab;
	protected GameObject sword_particle_prefab;
	protected GameObject love_particle_prefab;
	protected GameObject score_display_prefab;
	protected GameObject piece_slime_prefab;
	protected GameObject unit_factor_prefab;
	protected GameObject attack_smoke_prefab;
	protected GameObject broken_monster_piece_prefab;
	protected GameObject broken_monster_smoke_prefab;
	protected GameObject lightning_smoke_prefab;
	protected GameObject lightning_arrow_prefab;
	protected GameObject thunderbolt_prefab;
	protected GameObject smoke_prefab;
	protected GameObject melt_prefab;
	protected GameObject thaw_prefab;
	protected GameObject heal_prefab;
	protected GameObject peacock_prefab;
	protected GameObject attention_finger_prefab;
	protected GameObject balloon_prefab;
	protected GameObject lightning_stack_prefab;
	protected GameObject lightning_delete_prefab;
	protected GameObject lightning_cancel_prefab;
	protected GameObject use_skill_confirm_prefab;
	protected GameObject use_skill_cancel_prefab;
	protected GameObject open_detail_prefab;
	protected GameObject open_god_list_prefab;
	protected GameObject achievement_prefab;
	/// <summary>
	/// While true, Update leaves events in the PuzzleEvent queue unread. It is set when a modal
	/// overlay opens and cleared only by that overlay's close handler.
	/// </summary>
	protected bool is_exclusive;
	/// <summary>
	/// Size factor for the next piece slimes, overwritten by exp_added (exp / 5000) and
	/// monster_damage (damage / 10000); make_piece_slime clamps it to 0..1 and turns it into a 0.6
	/// to 1.0 s duration.
	/// </summary>
	protected float piece_slime_scale = 1.0f;
	/// <summary>
	/// Scene components looked up by GameObject name in Start. Each stays null when its object is
	/// absent, and most handlers check for null before using it.
	/// </summary>
	protected Header header;
	protected UnitLayer unit_layer;
	protected BottomUp bottom_up;
	/// <summary>
	/// True between a MonsterDamage event and the next heal, turn over or death. While set, the
	/// heal and death visuals are delayed by 1.8 s so the 0.8 s delayed damage effect plays first.
	/// </summary>
	protected bool monster_damaged;
	/// <summary>
	/// 0 = monster alive (set by monster_new), 1 = just died (set by monster_dead), 2 = the one
	/// post-death damage slime has been sent; from then on broke_piece_with_monster_damage draws no
	/// more slimes.
	/// </summary>
	protected int monster_dead_state;
	/// <summary>
	/// Parameters of the MonsterDead event, kept across the Invoke-driven death sequence
	/// (delayed_monster_dead, congratulations, after_congratulations) and cleared at its end;
	/// request_review writes its flag into this hash.
	/// </summary>
	protected Hash monster_dead_params;
	/// <summary>
	/// The single tutorial pointer and hint balloon currently shown; make_finger and make_balloon
	/// overwrite these references, and remove_finger and remove_balloon clear them.
	/// </summary>
	protected GameObject finger;
	protected GameObject balloon;
	/// <summary>
	/// Balloons from the latest LostWarning event, kept so lost_warning_end can shrink and destroy
	/// them all together.
	/// </summary>
	protected List<GameObject> warning_balloons;
	/// <summary>
	/// Number of achievement banners still on screen, used to stack new banners downward; each
	/// banner's callback decrements it.
	/// </summary>
	protected int num_achievement_banners;
	
	/// <summary>
	/// Unity start-up hook. It must run before any event is handled, because every handler clones
	/// one of these prefabs.
	/// </summary>
	public void Start()
	{
		broken_smoke_prefab = (GameObject)Resources.Load("menu/prefab/BrokenSmoke");
		broken_piece_prefab = (GameObject)Resources.Load("menu/prefab/BrokenPiece");
		explosion_prefab = (GameObject)Resources.Load("menu/prefab/Explosion");
		piece_particle_prefab = (GameObject)Resources.Load("menu/prefab/PieceParticle");
		sword_particle_prefab = (GameObject)Resources.Load("menu/prefab/SwordParticle");
		love_particle_prefab = (GameObject)Resources.Load("menu/prefab/LoveParticle");
		score_display_prefab = (GameObject)Resources.Load("menu/prefab/ScoreDisplay");
		piece_slime_prefab = (GameObject)Resources.Load("menu/prefab/PieceSlime");
		unit_factor_prefab = (GameObject)Resources.Load("menu/prefab/UnitFactor");
		attack_smoke_prefab = (GameObject)Resources.Load("menu/prefab/AttackSmoke");
		broken_monster_piece_prefab = (GameObject)Resources.Load("menu/prefab/BrokenMonsterPiece");
		broken_monster_smoke_prefab = (GameObject)Resources.Load("menu/prefab/BrokenMonsterSmoke");
		lightning_smoke_prefab = (GameObject)Resources.Load("menu/prefab/LightningSmoke");
		lightning_arrow_prefab = (GameObject)Resources.Load("menu/prefab/LightningArrow");
		thunderbolt_prefab = (GameObject)Resources.Load("menu/prefab/Thunderbolt");
		smoke_prefab = (GameObject)Resources.Load("menu/prefab/Smoke");
		melt_prefab = (GameObject)Resources.Load("menu/prefab/Melt");
		thaw_prefab = (GameObject)Resources.Load("menu/prefab/Thaw");
		heal_prefab = (GameObject)Resources.Load("menu/prefab/Heal");
		peacock_prefab = (GameObject)Resources.Load("menu/prefab/Peacock");
		attention_finger_prefab = (GameObject)Resources.Load("menu/prefab/AttentionFinger");
		balloon_prefab = (GameObject)Resources.Load("menu/prefab/Balloon");
		lightning_stack_prefab = (GameObject)Resources.Load("menu/prefab/LightningStack");
		lightning_delete_prefab = (GameObject)Resources.Load("menu/prefab/LightningDelete");
		lightning_cancel_prefab = (GameObject)Resources.Load("menu/prefab/LightningCancel");
		use_skill_confirm_prefab = (GameObject)Resources.Load("menu/prefab/UseSkillConfirm");
		use_skill_cancel_prefab = (GameObject)Resources.Load("menu/prefab/UseSkillCancel");
		open_detail_prefab = (GameObject)Resources.Load("menu/prefab/OpenDetail");
		open_god_list_prefab = (GameObject)Resources.Load("menu/prefab/OpenGodList");
		achievement_prefab = (GameObject)Resources.Load("menu/prefab/Achievement");
		// Header, UnitLayer and BottomUp are optional; a missing one leaves the field null, and
		// monster_position, for example, falls back to a fixed point.
		GameObject header_game_object = GameObject.Find("Header");
		if (header_game_object != null)
		{
			header = header_game_object.GetComponent<Header>();
		}
		GameObject unit_layer_game_object = GameObject.Find("UnitLayer");
		if (unit_layer_game_object != null)
		{
			unit_layer = unit_layer_game_object.GetComponent<UnitLayer>();
		}
		GameObject bottom_up_game_object = GameObject.Find("BottomUp");
		if (bottom_up_game_object != null)
		{
			bottom_up = bottom_up_game_object.GetComponent<BottomUp>();
		}
	}
	
	/// <summary>
	/// Runs once per frame and handles every queued event in arrival order until the queue is empty
	/// or a handler opens an exclusive overlay.
	/// </summary>
	public void Update()
	{
		Hash hash;
		// is_exclusive is tested before Shift, so an event that opens an exclusive overlay stops
		// the loop without removing the next event, which then waits until the overlay closes. A
		// name that matches no branch is dropped.
		while (is_exclusive == false && (hash = PuzzleEvent.Shift()) != null)
		{
			name = (string)RuntimeServices.Coerce(hash["name"], typeof(string));
			if (name == "BrokePiece")
			{
				broke_piece(hash);
			}
			else if (name == "Stacked")
			{
				stacked(hash);
			}
			else if (name == "ExpAdded")
			{
				exp_added(hash);
			}
			else if (name == "MonsterDamage")
			{
				monster_damage(hash);
			}
			else if (name == "MonsterHeal")
			{
				monster_heal(hash);
			}
			else if (name == "LostWarning")
			{
				lost_warning(hash);
			}
			else if (name == "LostWarningEnd")
			{
				lost_warning_end(hash);
			}
			else if (name == "TurnOver")
			{
				turn_over(hash);
			}
			else if (name == "MonsterDead")
			{
				monster_dead(hash);
			}
			else if (name == "RequestReview")
			{
				request_review(hash);
			}
			else if (name == "MonsterNew")
			{
				monster_new(hash);
			}
			else if (name == "BoxOpened")
			{
				box_opened(hash);
			}
			else if (name == "SkillMenu")
			{
				skill_menu(hash);
			}
			else if (name == "Skill")
			{
				skill(hash);
			}
			else if (name == "LightningMenu")
			{
				lightning_menu(hash);
			}
			else if (name == "Lightning")
			{
				lightning(hash);
			}
			else if (name == "NoLightning")
			{
				no_lightning(hash);
			}
			else if (name == "HighNumber")
			{
				high_number(hash);
			}
			else if (name == "HighScore")
			{
				high_score(hash);
			}
			else if (name == "PictureStory")
			{
				picture_story(hash);
			}
			else if (name == "PictureCutin")
			{
				picture_cutin(hash);
			}
			else if (name == "Reward")
			{
				reward(hash);
			}
			else if (name == "AdReward")
			{
				ad_reward(hash);
			}
			else if (name == "TapReward")
			{
				tap_reward(hash);
			}
			else if (name == "RequestDownloadOlym")
			{
				request_download_olym(hash);
			}
			else if (name == "FlashUpButton")
			{
				flash_bottom_up(hash);
			}
			else if (name == "Achievement")
			{
				achievement(hash);
			}
			else if (name == "Tutorial")
			{
				tutorial(hash);
			}
			else if (name == "TutorialThreeMatch")
			{
				tutorial_three_match(hash);
			}
			else if (name == "TutorialBomb")
			{
				tutorial_bomb(hash);
			}
			else if (name == "TutorialUseTap")
			{
				tutorial_use_tap(hash);
			}
			else if (name == "TutorialUseStack")
			{
				tutorial_use_stack(hash);
			}
		}
	}
	
	/// <summary>
	/// Handles one broken piece: smoke always, an explosion only for mode "explosion", then each
	/// side effect in list order, each drawing its own particles or slime. Side effects with other
	/// names are ignored.
	/// </summary>
	public void broke_piece(Hash @params)
	{
		make_broken_smoke(@params);
		object mode = @params["mode"];
		if (RuntimeServices.EqualityOperator(mode, "explosion"))
		{
			make_explosion(@params);
		}
		// The cast yields null when the key is missing or holds another type, and then only the
		// smoke and explosion are drawn.
		List<Hash> side_effects = @params["side_effects"] as List<Hash>;
		if (side_effects != null)
		{
			foreach (Hash side_effect in side_effects)
			{
				name = (string)RuntimeServices.Coerce(side_effect["name"], typeof(string));
				if (name == "Stacked")
				{
					broke_piece_with_stacked(@params, side_effect);
				}
				else if (name == "ExpAdded")
				{
					broke_piece_with_exp_added(@params);
				}
				else if (name == "MonsterDamage")
				{
					broke_piece_with_monster_damage(@params);
				}
			}
		}
	}
	
	public void broke_piece_with_stacked(Hash @params, Hash side_effect)
	{
		make_stacked_piece_particles(@params, side_effect);
	}
	
	/// <summary>
	/// Sends a slime from the broken piece to the exp meter of the unit whose 1-based slot equals
	/// color_index; for example color_index 2 targets cell 1. Outside 1..numCells, or with no
	/// UnitLayer, it targets the fixed local point (0, 60).
	/// </summary>
	public void broke_piece_with_exp_added(Hash @params)
	{
		CompilerGenerated.Vector3Provider fun = null;
		if (unit_layer != null)
		{
			int i = RuntimeServices.UnboxInt32(@params["color_index"]) - 1;
			if (0 <= i && i < unit_layer.numCells)
			{
				// A delegate rather than a Vector3, so the target is read again each time it is
				// called and follows the meter's current position.
				fun = delegate() {
					return exp_meter_position_of(i);
				};
			}
		}
		if (fun == null)
		{
			fun = delegate() {
				return new Vector3(0, 60);
			};
		}
		make_piece_slime(@params, fun, false);
	}
	
	/// <summary>
	/// Slime toward the monster. After a death (state 1) exactly one more slime is drawn and the
	/// state moves to 2, which blocks every later one until monster_new resets it.
	/// </summary>
	public void broke_piece_with_monster_damage(Hash @params)
	{
		if (monster_dead_state != 2)
		{
			if (monster_dead_state == 1)
			{
				monster_dead_state = 2;
			}
			make_piece_slime(@params, delegate() {
				return monster_position();
			}, true);
		}
	}
	
	/// <summary>
	/// Shows the stack score and, for sword stacks, splits the attack share of the gain into sword
	/// particles that fly from each attacking unit toward the stacked piece.
	/// </summary>
	public void stacked(Hash @params)
	{
		if (RuntimeServices.ToBool(@params["is_sword"]))
		{
			float old_score = RuntimeServices.UnboxSingle(@params["old_score"]);
			float score = RuntimeServices.UnboxSingle(@params["score"]);
			// With Player.atk = P, atk = P - 1 and diff = gain × (P - 1) / P. For example, P = 4
			// and a gain of 400 give diff 300, and a unit with atk 2 then gets 300 × 2 / 3 = 200.
			float atk = Player.atk - 1;
			float diff = (score - old_score) / (atk + 1) * atk;
			Vector3 origin = (Vector3)@params["position"];
			CompilerGenerated.Vector3Provider new_origin = delegate() {
				return puzzle_space_to_local_space(origin);
			};
			for (int i = 0; i < Player.units.Length; i++)
			{
				Unit unit = Player.units[i];
				if (unit != null && unit.atk != 0)
				{
					// At least one particle per attacking unit. The loop below walks the decimal
					// digits from least significant and spawns as many particles as each digit,
					// the scale growing by 0.25 per place.
					long total = (long)Mathf.Max(1, diff * (unit.atk / atk));
					float total_log = Mathf.Log10(total);
					int a = 0;
					float scale = 1.0f;
					int c = 0;
					while (total > 0)
					{
						// Only places with index at least log10(total) − 3 are drawn, i.e. the
						// leading three or four digits. For total 200 all places qualify: digits
						// 0, 0, 2 give two particles with c = 2 and scale 1.5. For 123456 only
						// places 3 to 5 spawn, 3 + 2 + 1 particles.
						if (a >= total_log - 3)
						{
							for (int j = 0; j < (int)(total % 10); j++)
							{
								GameObject g = (GameObject)GameObject.Instantiate(sword_particle_prefab);
								g.transform.parent = this.transform;
								g.GetComponent<SwordParticle>().Initialize(c, unit_position_of(i) + new Vector3(0, 70), new_origin, scale);
							}
						}
						total = total / 10;
						scale += 0.25f;
						c++;
						a++;
					}
				}
			}
		}
		long number = RuntimeServices.UnboxInt64(@params["num"]);
		// The score label is raised 90 units more than the exp and damage labels, which use an
		// offset of 0.
		display_score(number, I18NModule._("stack"), (Vector3)@params["position"], 90);
	}
	
	public void exp_added(Hash @params)
	{
		long exp = RuntimeServices.UnboxInt64(@params["exp"]);
		// Divides by floating-point values, so small amounts keep fractions: exp 2500 gives a
		// scale of 0.5, and later slime durations 0.6 + 0.4 × 0.5 = 0.8 s.
		piece_slime_scale = (float)(exp / 50.0 / 100.0);
		display_score(exp, I18NModule._("exp"), (Vector3)@params["position"], 0);
		SoundEffector.Play("unit_exp_add");
	}
	
	/// <summary>
	/// Shows the damage number at once, pushes the new hp to the header, and delays the smoke and
	/// header animation by 0.8 s.
	/// </summary>
	public void monster_damage(Hash @params)
	{
		long damage = RuntimeServices.UnboxInt64(@params["damage"]);
		// Damage 5000 gives 0.5; damage of 10000 or more reaches the clamp ceiling of 1 in
		// make_piece_slime.
		piece_slime_scale = (float)(damage / 100.0 / 100.0);
		display_score(damage, I18NModule._("damage"), (Vector3)@params["position"], 0);
		if (header != null)
		{
			header.damagedHp = RuntimeServices.UnboxInt64(@params["hp"]);
			header.damageWillHeal = RuntimeServices.UnboxBoolean(@params["has_heal"]);
		}
		monster_damaged = true;
		// Invoke looks the method up by name, so renaming delayed_monster_damage silently stops
		// the delayed effect.
		Invoke("delayed_monster_damage", 0.8f);
	}
	
	public void delayed_monster_damage()
	{
		// Two attack puffs 0.1 s apart and one monster smoke, all placed at monster_position.
		make_attack_smoke(2);
		make_monster_smoke(1);
		if (header != null)
		{
			header.MonsterDamage();
		}
	}
	
	/// <summary>
	/// Heals in the header immediately, or after 1.8 s if a damage effect is still pending; in both
	/// cases the damage flag is cleared so the next heal is not delayed.
	/// </summary>
	public void monster_heal(Hash @params)
	{
		if (monster_damaged)
		{
			Invoke("delayed_monster_heal", 1.8f);
		}
		else
		{
			delayed_monster_heal();
		}
		monster_damaged = false;
	}
	
	public void delayed_monster_heal()
	{
		if (header != null)
		{
			header.MonsterHeal();
		}
	}
	
	/// <summary>
	/// Pops one hint balloon above each endangered piece. Each balloon is clamped horizontally, and
	/// its arrow is shifted so it still points at the piece.
	/// </summary>
	public void lost_warning(Hash @params)
	{
		warning_balloons = new List<GameObject>();
		List warnings = @params["pieces"] as List;
		foreach (Piece warning in warnings)
		{
			Vector3 p = warning.piecePosition;
			p = puzzle_space_to_local_space(p);
			p += new Vector3(0, 50);
			float x = p.x;
			// The balloon body stays within x ±100; the arrow takes the remainder. A piece at
			// local x 180 puts the body at 100, the arrow at +80 and the shadow arrow at +76.
			p.x = Mathf.Clamp(x, -100, 100);
			var g = (GameObject)GameObject.Instantiate(balloon_prefab);
			g.transform.parent = this.transform;
			g.transform.localPosition = p;
			g.transform.localScale = Vector3.zero;
			// Depth grows by 3 per balloon, so later balloons draw above earlier ones.
			AdjustDepth(g, 3 * warning_balloons.Count);
			g.AddComponent<WarningBalloon>();
			float arrow_x = x - p.x;
			Vector3 arrow_position = GetChild(g, "Arrow").transform.localPosition;
			arrow_position.x = arrow_x;
			GetChild(g, "Arrow").transform.localPosition = arrow_position;
			float shadow_x = x - p.x - 4;
			Vector3 shadow_position = GetChild(g, "ShadowArrow").transform.localPosition;
			shadow_position.x = shadow_x;
			GetChild(g, "ShadowArrow").transform.localPosition = shadow_position;
			GetChild(g, "Background").GetComponent<UIWidget>().alpha = 0.5f;
			GetChild(g, "Arrow").GetComponent<UIWidget>().alpha = 0.5f;
			GetChild(g, "Label").GetComponent<UILabel>().color = RGB(0x032F55);
			EaseOutBack(TweenS(g, 0.4f, 1));
			warning_balloons.Add(g);
		}
	}
	
	/// <summary>
	/// Shrinks and destroys every warning balloon, then drops the list so a repeated end event does
	/// nothing.
	/// </summary>
	public void lost_warning_end(Hash @params)
	{
		if (warning_balloons != null)
		{
			foreach (GameObject each in warning_balloons)
			{
				remove_warning_balloon(each);
			}
			warning_balloons = null;
		}
	}
	
	/// <summary>
	/// Destroys the object only after the 0.3 s shrink tween completes.
	/// </summary>
	public void remove_warning_balloon(GameObject g)
	{
		AnimateAndThen(EaseInBack(TweenS(g, 0.3f, 0)), true, delegate() {
			Destroy(g);
		});
	}
	
	/// <summary>
	/// A turn over settles any pending heal in the header the same way as MonsterHeal.
	/// </summary>
	public void turn_over(Hash @params)
	{
		monster_heal(@params);
	}
	
	/// <summary>
	/// Starts the death sequence: pauses play, keeps the event hash for the later steps, and runs
	/// delayed_monster_dead now or after 1.8 s when a damage effect is still pending.
	/// </summary>
	public void monster_dead(Hash @params)
	{
		Player.isPausing = true;
		Monster monster = @params["monster"] as Monster;
		monster_dead_params = @params;
		if (monster_damaged)
		{
			Invoke("delayed_monster_dead", 1.8f);
		}
		else
		{
			delayed_monster_dead();
		}
		// Set after the possible immediate call, so it also applies when delayed_monster_dead has
		// already run.
		monster_dead_state = 1;
		monster_damaged = false;
		SendPlayLog("stage clear");
		// Reports totalTurn + 1 to the monster's own leaderboard, only when it has one and the
		// local player is signed in; the result is ignored.
		if (monster.leaderBoardId != null && Social.localUser.authenticated)
		{
			Social.ReportScore(monster.totalTurn + 1, monster.leaderBoardId, delegate(bool s) {
			});
		}
	}
	
	/// <summary>
	/// Tells the header, bursts the monster into pieces and two smokes, then shows the
	/// congratulations overlay 1 s later with play still paused.
	/// </summary>
	public void delayed_monster_dead()
	{
		if (header != null)
		{
			header.MonsterDead(monster_dead_params);
		}
		Monster monster = monster_dead_params["monster"] as Monster;
		name = monster.name;
		// Roughly 80 to 120 fragments. Each is placed at a random angle and a radius up to 111,
		// with y scaled by 0.8, so they fill an ellipse around the monster.
		int count = (int)UnityEngine.Random.Range(80f, 120f);
		for (int i = 0; i < count; i++)
		{
			float r = UnityEngine.Random.Range(0, (float)(2 * Math.PI));
			float rr = UnityEngine.Random.Range(0, 111f);
			float x = rr * Mathf.Cos(r);
			float y = rr * Mathf.Sin(r) * 0.8f;
			Vector3 p = monster_position() + new Vector3(x, y, 0);
			var g = (GameObject)GameObject.Instantiate(broken_monster_piece_prefab);
			g.transform.parent = this.transform;
			g.GetComponent<BrokenMonsterPiece>().Initialize(p, name);
		}
		make_monster_smoke(2);
		Player.isPausing = true;
		Invoke("congratulations", 1.0f);
	}
	
	/// <summary>
	/// Play is unpaused only while the overlay is up. Its close handler pauses again and leaves
	/// 0.05 s before after_congratulations resumes.
	/// </summary>
	public void congratulations()
	{
		Monster monster = monster_dead_params["monster"] as Monster;
		int stage = RuntimeServices.UnboxInt32(monster_dead_params["stage"]);
		Player.isPausing = false;
		PresentPuzzleOverlay<PuzzleCongratulationsOverlay>((PuzzleCongratulationsOverlay o) => o.StageNumber(stage).Monster(monster)).closeHandler = delegate() {
			Player.isPausing = true;
			Invoke("after_congratulations", 0.05f);
		};
	}
	
	/// <summary>
	/// Ends the death sequence: shows the reward first if one exists and then the review prompt, if
	/// requested, once that reward's overlay has closed; otherwise the review prompt shows at once.
	/// </summary>
	public void after_congratulations()
	{
		Player.isPausing = false;
		object review = monster_dead_params["review"];
		Hash result = monster_dead_params["result"] as Hash;
		if (result != null)
		{
			acquire_item(new Vector3(0, -50), false, result, delegate() {
				if (RuntimeServices.ToBool(review))
				{
					Invoke("present_review", 0.05f);
				}
			});
		}
		else if (RuntimeServices.ToBool(review))
		{
			present_review();
		}
		// Clearing here makes request_review a no-op until the next death.
		monster_dead_params = null;
	}
	
	/// <summary>
	/// Only marks the pending death sequence; a request arriving when no death is in progress is
	/// discarded.
	/// </summary>
	public void request_review(Hash @params)
	{
		if (monster_dead_params != null)
		{
			monster_dead_params["review"] = true;
		}
	}
	
	/// <summary>
	/// The review overlay blocks the event queue until it closes.
	/// </summary>
	public void present_review()
	{
		is_exclusive = true;
		PresentOverlay<ReviewOverlay>().closeHandler = delegate() {
			is_exclusive = false;
		};
	}
	
	/// <summary>
	/// A new monster resets the death state, so slimes toward the monster are drawn again.
	/// </summary>
	public void monster_new(Hash @params)
	{
		if (header != null)
		{
			header.MonsterNew(@params);
		}
		monster_dead_state = 0;
		report_stage_progress();
	}
	
	/// <summary>
	/// Retries every 2 s until the platform reports success; stage 0 or a signed-out user reports
	/// nothing.
	/// </summary>
	public void report_stage_progress()
	{
		if (Player.stage > 0 && Social.localUser.authenticated)
		{
			string leader_board_id = "YOUR_STAGE_LEADERBOARD_ID";
			Social.ReportScore(Player.stage, leader_board_id, delegate(bool s) {
				if (!s) Invoke("report_stage_progress", 2.0f);
			});
		}
	}
	
	/// <summary>
	/// Shows a box's reward from its puzzle-space position; a box with no result shows nothing.
	/// </summary>
	public void box_opened(Hash @params)
	{
		Hash result = @params["result"] as Hash;
		if (result != null)
		{
			Vector3 p = (Vector3)@params["position"];
			acquire_item(p, true, result, null);
		}
	}
	
	/// <summary>
	/// Routes the reward by its "item" value. For "helm" the callback runs immediately because no
	/// overlay is opened; for "unit" and "weapon" it runs when the overlay closes; any other value
	/// shows nothing and never runs the callback.
	/// </summary>
	public void acquire_item(Vector3 p, bool is_puzzle_space, Hash result, CompilerGenerated.VoidAction callback)
	{
		string item = result["item"] as string;
		if (item == "unit")
		{
			acquire_new_unit(p, is_puzzle_space, result, callback);
		}
		else if (item == "helm")
		{
			acquire_helm(p, result);
			if (callback != null)
			{
				callback();
			}
		}
		else if (item == "weapon")
		{
			acquire_weapon(p, is_puzzle_space, result, callback);
		}
	}
	
	/// <summary>
	/// Puzzle positions are converted first; callers that pass local coordinates, such as
	/// after_congratulations, set is_puzzle_space to false.
	/// </summary>
	public void acquire_new_unit(Vector3 p, bool is_puzzle_space, Hash result, CompilerGenerated.VoidAction callback)
	{
		if (is_puzzle_space)
		{
			p = puzzle_space_to_local_space(p);
		}
		var unit = new UnitMaster((string)RuntimeServices.Coerce(result["name"], typeof(string)));
		var overlay = PresentPuzzleOverlay<PuzzleNewUnitOverlay>((PuzzleNewUnitOverlay o) => o.Master(unit).FirstPosition(p));
		if (callback != null)
		{
			overlay.closeHandler = delegate() {
				callback();
			};
		}
	}
	
	/// <summary>
	/// Shows the helm's name as a floating label with the value 1 at p, which is passed as given to
	/// display_score and converted from puzzle space there.
	/// </summary>
	public void acquire_helm(Vector3 p, Hash result)
	{
		display_score(1, result["name"] as string, p, 0);
	}
	
	public void acquire_weapon(Vector3 p, bool is_puzzle_space, Hash result, CompilerGenerated.VoidAction callback)
	{
		if (is_puzzle_space)
		{
			p = puzzle_space_to_local_space(p);
		}
		var unit = new UnitMaster((string)RuntimeServices.Coerce(result["unit"], typeof(string)));
		string weapon_name = result["name"] as string;
		int weapon_grade = RuntimeServices.UnboxInt32(result["grade"]);
		var overlay = PresentPuzzleOverlay<PuzzleNewWeaponOverlay>((PuzzleNewWeaponOverlay o) => o.WeaponName(weapon_name).WeaponGrade(weapon_grade).Master(unit).FirstPosition(p));
		if (callback != null)
		{
			overlay.closeHandler = delegate() {
				callback();
			};
		}
	}
	
	/// <summary>
	/// Opens the unit's action menu: a full-screen cancel backdrop plus buttons stacked above the
	/// unit slot (confirm +180 when the skill is usable, detail +90, god list +15, cancel −60), all
	/// popping in from scale zero.
	/// </summary>
	public void skill_menu(Hash @params)
	{
		Unit unit = @params["unit"] as Unit;
		var cancel = (GameObject)Instantiate(lightning_cancel_prefab);
		cancel.transform.parent = this.transform;
		cancel.transform.localPosition = Vector3.zero;
		cancel.transform.localScale = Vector3.one;
		int index = RuntimeServices.UnboxInt32(@params["slot"]);
		Vector3 p = unit_position_of(index);
		GameObject confirm = null;
		// The confirm button exists only when the unit, its skill state and the puzzle controller
		// all allow a skill; every later use of confirm is guarded for null.
		if (unit.canUseSkill && UnitSkill.IsActive(unit) && GetPuzzleController().canUseSkill)
		{
			confirm = (GameObject)Instantiate(use_skill_confirm_prefab);
			confirm.transform.parent = this.transform;
			confirm.transform.localPosition = p + new Vector3(0, 180);
			confirm.transform.localScale = Vector3.zero;
			UseSkillConfirm c = confirm.GetComponent<UseSkillConfirm>();
			c.Lightning(RuntimeServices.UnboxInt32(@params["lightning"]));
		}
		GameObject detail = (GameObject)Instantiate(open_detail_prefab);
		detail.transform.parent = this.transform;
		detail.transform.localPosition = p + new Vector3(0, 90);
		detail.transform.localScale = Vector3.zero;
		GetChild(detail, "Label").GetComponent<UILabel>().text = I18NModule._("Detail");
		GameObject god_list = (GameObject)Instantiate(open_god_list_prefab);
		god_list.transform.parent = this.transform;
		god_list.transform.localPosition = p + new Vector3(0, 15);
		god_list.transform.localScale = Vector3.zero;
		GetChild(god_list, "Label").GetComponent<UILabel>().text = I18NModule._("God List");
		GameObject this_cancel = (GameObject)Instantiate(use_skill_cancel_prefab);
		this_cancel.transform.parent = this.transform;
		this_cancel.transform.localPosition = p + new Vector3(0, -60);
		this_cancel.transform.localScale = Vector3.zero;
		if (confirm) EaseOutBack(TweenS(confirm, 0.25f, 1));
		EaseOutBack(TweenS(detail, 0.25f, 1));
		EaseOutBack(TweenS(god_list, 0.25f, 1));
		EaseOutBack(TweenS(this_cancel, 0.25f, 1));
		// Shared teardown: the backdrop goes at once and every click handler is cleared so no
		// second tap is taken, then the buttons shrink. The chosen action f runs when the cancel
		// button's shrink ends.
		CompilerGenerated.VoidActionHandler close = delegate(CompilerGenerated.VoidAction f) {
			Destroy(cancel);
			if (confirm) AsButton(confirm).clickHandler = null;
			AsButton(detail).clickHandler = null;
			AsButton(god_list).clickHandler = null;
			AsButton(this_cancel).clickHandler = null;
			if (confirm) AnimateAndThen(EaseInBack(TweenS(confirm, 0.2f, 0)), true, delegate() {
				Destroy(confirm);
			});
			AnimateAndThen(EaseInBack(TweenS(detail, 0.2f, 0)), true, delegate() {
				Destroy(detail);
			});
			AnimateAndThen(EaseInBack(TweenS(god_list, 0.2f, 0)), true, delegate() {
				Destroy(god_list);
			});
			AnimateAndThen(EaseInBack(TweenS(this_cancel, 0.2f, 0)), true, delegate() {
				f();
				Destroy(this_cancel);
			});
		};
		// When lightning is short of the skill cost, the menu is closed with no action and the
		// lightning store is opened instead.
		CompilerGenerated.BoolCheck enough_for_use = delegate() {
			if (Player.totalLightning >= unit.master.skillCost)
			{
				return true;
			}
			else {
				close(() => {
				});
				no_lightning(@params);
				return false;
			}
		};
		// The skill is used only after the menu has closed; the analytics event is sent only for
		// skills that cost lightning.
		if (confirm) AsButton(confirm).clickHandler = delegate() {
			if (enough_for_use())
			{
				close(delegate() {
					SoundEffector.Play("g_skill_use");
					UnitSkill.Use(unit);
					if (unit_layer != null)
					{
						unit_layer.NotifyUnitInvokedSkill(index);
					}
					if (unit.master.skillCost > 0)
					{
						FiveRocks.TrackEvent("Lightning", "Skill", unit.master.name, null, unit.master.skillCost);
					}
				});
			}
		};
		AsButton(detail).clickHandler = delegate() {
			close(@params["info"] as CompilerGenerated.VoidAction);
		};
		AsButton(god_list).clickHandler = delegate() {
			close(() => PresentOverlay<UnitListOverlay>());
		};
		AsButton(this_cancel).clickHandler = delegate() {
			close(() => {
			});
		};
		AsButton(cancel).clickHandler = delegate() {
			close(() => {
			});
		};
	}
	
	/// <summary>
	/// Plays each named skill effect in list order. p is the point 68 above the acting unit's
	/// image, or the origin when the unit is not found, in which case index stays −1.
	/// </summary>
	public void skill(Hash @params)
	{
		Vector3 p = Vector3.zero;
		int index = -1;
		if (unit_layer != null)
		{
			index = unit_layer.indexOf(@params["unit"] as Unit);
			if (index >= 0)
			{
				p = unit_position_of(index) + new Vector3(0, 68);
			}
		}
		foreach (string s in @params["effects"] as List)
		{
			if (s == "affect")
			{
				skill_affect(p, @params);
			}
			else if (s == "change")
			{
				skill_change(@params);
			}
			else if (s == "delete")
			{
				skill_delete(@params);
			}
			else if (s == "delete_2")
			{
				skill_delete2(@params);
			}
			else if (s == "delete_3")
			{
				skill_delete3(@params);
			}
			else if (s == "love_bomb")
			{
				skill_love_bomb(p, index, @params);
			}
			else if (s == "cool_down")
			{
				skill_cool_down(@params);
			}
		}
	}
	
	/// <summary>
	/// One thunderbolt per affected piece from the unit to the piece, each starting after 0.3 s.
	/// </summary>
	public void skill_affect(Vector3 p, Hash @params)
	{
		foreach (Piece piece in @params["pieces"] as List)
		{
			Vector3 n = piece.piecePosition;
			n = puzzle_space_to_local_space(n);
			skill_thunderbolt(p, n, 0.3f);
		}
	}
	
	public void skill_change(Hash @params)
	{
		// Peacock feathers are added only for the unit named "hera".
		bool is_peacock = (@params["unit"] as Unit).name == "hera";
		foreach (Piece piece in @params["pieces"] as List)
		{
			skill_change_smoke(piece);
			if (is_peacock)
			{
				skill_change_peacock(piece);
			}
		}
	}
	
	/// <summary>
	/// The smoke stays invisible for 0.1 s, restarts its animation, and after another 0.27 s
	/// becomes visible and restarts again, so it is first seen from its first frame.
	/// </summary>
	public void skill_change_smoke(Piece piece)
	{
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		var smoke = (GameObject)GameObject.Instantiate(smoke_prefab);
		smoke.transform.parent = this.transform;
		smoke.transform.localPosition = p;
		smoke.transform.localScale = Vector3.one;
		var sw = smoke.GetComponent<UIWidget>();
		sw.alpha = 0;
		var s = smoke.GetComponent<UISpriteAnimation>();
		AnimateAndThen(TweenR(smoke, 0.1f, 0), true, delegate() {
			s.Reset();
			AnimateAndThen(TweenR(smoke, 0.27f, 0), true, delegate() {
				sw.alpha = 1;
				s.Reset();
			});
		});
	}
	
	public void skill_change_peacock(Piece piece)
	{
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		// Three to six feathers at a random angle between 0 and π, so all lie above the piece, up
		// to 70 units away, each at a random scale of 0.5 to 1.
		int count = (int)UnityEngine.Random.Range(3f, 6f);
		for (int i = 0; i < count; i++)
		{
			float r = UnityEngine.Random.Range(0, (float)Math.PI);
			float rr = UnityEngine.Random.Range(0, 70f);
			float x = rr * Mathf.Cos(r);
			float y = rr * Mathf.Sin(r);
			Vector3 q = p + new Vector3(x, y, 0);
			var peacock = (GameObject)GameObject.Instantiate(peacock_prefab);
			peacock.transform.parent = this.transform;
			peacock.transform.localPosition = q;
			peacock.GetComponent<Peacock>().scale = UnityEngine.Random.Range(0.5f, 1f);
		}
	}
	
	public void skill_delete(Hash @params)
	{
		foreach (Piece piece in @params["pieces"] as List)
		{
			skill_delete_melt(piece);
		}
	}
	
	/// <summary>
	/// Hidden until a random 0.37 to 0.57 s wait ends, then shown from its first frame, so a group
	/// of pieces melts out of step.
	/// </summary>
	public void skill_delete_melt(Piece piece)
	{
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		var melt = (GameObject)GameObject.Instantiate(melt_prefab);
		melt.transform.parent = this.transform;
		melt.transform.localPosition = p;
		melt.transform.localScale = Vector3.one;
		var mw = melt.GetComponent<UIWidget>();
		mw.alpha = 0;
		var m = melt.GetComponent<UISpriteAnimation>();
		AnimateAndThen(TweenR(melt, 0.37f + UnityEngine.Random.Range(0, 0.2f), 0), true, delegate() {
			mw.alpha = 1;
			m.Reset();
		});
	}
	
	public void skill_delete2(Hash @params)
	{
		foreach (Piece piece in @params["pieces"] as List)
		{
			skill_delete_thaw(piece);
		}
	}
	
	/// <summary>
	/// Same timing as skill_delete_melt, with the thaw sprite.
	/// </summary>
	public void skill_delete_thaw(Piece piece)
	{
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		var thaw = (GameObject)GameObject.Instantiate(thaw_prefab);
		thaw.transform.parent = this.transform;
		thaw.transform.localPosition = p;
		thaw.transform.localScale = Vector3.one;
		var tw = thaw.GetComponent<UIWidget>();
		tw.alpha = 0;
		var t = thaw.GetComponent<UISpriteAnimation>();
		AnimateAndThen(TweenR(thaw, 0.37f + UnityEngine.Random.Range(0, 0.2f), 0), true, delegate() {
			tw.alpha = 1;
			t.Reset();
		});
	}
	
	public void skill_delete3(Hash @params)
	{
		foreach (Piece piece in @params["pieces"] as List)
		{
			skill_delete_bomb(piece);
		}
	}
	
	/// <summary>
	/// A random 0.1 to 0.3 s wait with a hidden restart, then 0.27 s more before the explosion
	/// becomes visible from its first frame.
	/// </summary>
	public void skill_delete_bomb(Piece piece)
	{
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		var bomb = (GameObject)GameObject.Instantiate(explosion_prefab);
		bomb.transform.parent = this.transform;
		bomb.transform.localPosition = p;
		bomb.transform.localScale = Vector3.one;
		var bw = bomb.GetComponent<UIWidget>();
		bw.alpha = 0;
		var b = bomb.GetComponent<UISpriteAnimation>();
		AnimateAndThen(TweenR(bomb, 0.1f + UnityEngine.Random.Range(0, 0.2f), 0), true, delegate() {
			b.Reset();
			AnimateAndThen(TweenR(bomb, 0.27f, 0), true, delegate() {
				bw.alpha = 1;
				b.Reset();
			});
		});
	}
	
	/// <summary>
	/// Bolts run from every piece to the unit, then one love particle per piece flies from the unit
	/// toward the event position; the unit layer is notified last, with false, only when the unit
	/// slot is known.
	/// </summary>
	public void skill_love_bomb(Vector3 to, int index, Hash @params)
	{
		List pieces = @params["pieces"] as List;
		foreach (object obj in pieces)
		{
			Piece piece = (Piece)RuntimeServices.Coerce(obj, typeof(Piece));
			Vector3 from = piece.piecePosition;
			from = puzzle_space_to_local_space(from);
			skill_thunderbolt(from, to, 0);
		}
		Vector3 origin = (Vector3)@params["position"];
		CompilerGenerated.Vector3Provider new_origin = delegate() {
			return puzzle_space_to_local_space(origin);
		};
		// The particle index i goes to LoveParticle, unlike the sword and piece particles, which
		// receive a digit place.
		for (int i = 0; i < pieces.Count; i++)
		{
			var g = (GameObject)GameObject.Instantiate(love_particle_prefab);
			g.transform.parent = this.transform;
			g.GetComponent<LoveParticle>().Initialize(i, to + new Vector3(0, 70), new_origin, 0.45f);
		}
		if (unit_layer != null && index >= 0)
		{
			unit_layer.NotifyUnitInvokedSkill(index, false);
		}
	}
	
	/// <summary>
	/// Heal sparkles 68 above each listed unit that the unit layer can locate; units not found, or
	/// all units when there is no UnitLayer, get none.
	/// </summary>
	public void skill_cool_down(Hash @params)
	{
		foreach (Unit unit in @params["units"] as List)
		{
			if (unit_layer != null)
			{
				int index = unit_layer.indexOf(unit);
				if (index >= 0)
				{
					Vector3 p = unit_position_of(index) + new Vector3(0, 68);
					skill_cool_down_heal(p);
				}
			}
		}
	}
	
	public void skill_cool_down_heal(Vector3 p)
	{
		var heal = (GameObject)GameObject.Instantiate(heal_prefab);
		heal.transform.parent = this.transform;
		heal.transform.localPosition = p;
		heal.transform.localScale = Vector3.one;
		var hw = heal.GetComponent<UIWidget>();
		hw.alpha = 0;
		var h = heal.GetComponent<UISpriteAnimation>();
		AnimateAndThen(TweenR(heal, 0.3f, 0), true, delegate() {
			hw.alpha = 1.0f;
			h.Reset();
		});
	}
	
	public void skill_thunderbolt(Vector3 p, Vector3 to, float delay)
	{
		var thunderbolt = (GameObject)GameObject.Instantiate(thunderbolt_prefab);
		thunderbolt.transform.parent = this.transform;
		thunderbolt.GetComponent<Thunderbolt>().Initialize(p, to, delay);
	}
	
	/// <summary>
	/// Opens the lightning target menu: a full-screen cancel backdrop, an action button 60 above
	/// the tapped piece labelled Open for a box or Destroy otherwise, and a cancel button 60 below,
	/// with x clamped to ±200.
	/// </summary>
	public void lightning_menu(Hash @params)
	{
		var cancel = (GameObject)Instantiate(lightning_cancel_prefab);
		cancel.transform.parent = this.transform;
		cancel.transform.localPosition = Vector3.zero;
		cancel.transform.localScale = Vector3.one;
		Vector3 p = (Vector3)@params["position"];
		p = puzzle_space_to_local_space(p);
		p.x = Mathf.Clamp(p.x, -200, 200);
		var delete = (GameObject)Instantiate(lightning_delete_prefab);
		delete.transform.parent = this.transform;
		delete.transform.localPosition = p + new Vector3(0, 60);
		delete.transform.localScale = Vector3.zero;
		GetChild(delete, "Label").GetComponent<UILabel>().text = !RuntimeServices.ToBool(@params["is_box"]) ? I18NModule._("Destroy") : I18NModule._("Open");
		GameObject this_cancel = (GameObject)Instantiate(use_skill_cancel_prefab);
		this_cancel.transform.parent = this.transform;
		this_cancel.transform.localPosition = p + new Vector3(0, -60);
		this_cancel.transform.localScale = Vector3.zero;
		EaseOutBack(TweenS(delete, 0.25f, 1));
		EaseOutBack(TweenS(this_cancel, 0.25f, 1));
		// A fixed cost of one lightning per shot.
		int cost = 1;
		// Every exit reports its choice through PuzzleEvent.ShotLightning first ("damage" or
		// "cancel"), then removes the backdrop, clears both click handlers against a second tap
		// and shrinks the buttons.
		CompilerGenerated.StringHandler pop = delegate(string type) {
			PuzzleEvent.ShotLightning(type);
			Destroy(cancel);
			AsButton(delete).clickHandler = null;
			AsButton(this_cancel).clickHandler = null;
			AnimateAndThen(EaseInBack(TweenS(delete, 0.2f, 0)), true, delegate() {
				Destroy(delete);
			});
			AnimateAndThen(EaseInBack(TweenS(this_cancel, 0.2f, 0)), true, delegate() {
				Destroy(this_cancel);
			});
		};
		CompilerGenerated.BoolCheck enough_for_use = delegate() {
			if (Player.totalLightning >= cost)
			{
				return true;
			}
			else {
				pop("cancel");
				no_lightning(@params);
				return false;
			}
		};
		AsButton(cancel).clickHandler = delegate() {
			pop("cancel");
		};
		AsButton(delete).clickHandler = delegate() {
			if (enough_for_use())
			{
				pop("damage");
				FiveRocks.TrackEvent("Lightning", "LTDelete", null, null, 1);
			}
		};
		AsButton(this_cancel).clickHandler = delegate() {
			pop("cancel");
		};
	}
	
	/// <summary>
	/// Fires an arrow from the lightning slot toward the target. Slot n sits at x = −294 + 24 × (n
	/// − 1), so slot 3 is at −246; a count below 1 uses x = −120.
	/// </summary>
	public void lightning(Hash @params)
	{
		// Checked subtraction throws OverflowException instead of wrapping.
		int i = checked(RuntimeServices.UnboxInt32(@params["lightning"]) - 1);
		Vector3 start = i < 0 ? new Vector3(-120, -545) : new Vector3(-294 + 24 * i, -545);
		Vector3 p = (Vector3)@params["position"];
		p = puzzle_space_to_local_space(p);
		// Angle from start to target in degrees; -90 because the arrow sprite points up at zero
		// rotation.
		float rotation = Mathf.Atan2(p.y - start.y, p.x - start.x) / (float)Math.PI * 180 - 90;
		var arrow = (GameObject)Instantiate(lightning_arrow_prefab);
		arrow.transform.parent = this.transform;
		arrow.transform.localPosition = start + new Vector3(0, 60);
		arrow.transform.localScale = Vector3.zero;
		arrow.transform.localRotation = Quaternion.Euler(0, 0, rotation);
		CompilerGenerated.VoidAction f = delegate() {
			if (!RuntimeServices.ToBool(@params["is_box"]))
			{
				make_explosion(@params);
			}
		};
		// Scale chain: grow, stretch to 1.4 in y, squash to 0.4, settle to 1, then fade and shrink
		// out concurrently. The explosion (skipped for boxes) is started when the fade ends, and
		// the arrow is destroyed when the shrink ends.
		AnimateAndThen(EaseInCubic(TweenS(arrow, 0.1f, 1)), true, delegate() {
			AnimateAndThen(EaseInExpo(TweenSY(arrow, 0.2f, 1.4f)), true, delegate() {
				AnimateAndThen(EaseOutCubic(Delay(TweenSY(arrow, 0.08f, 0.4f), 0.1f)), true, delegate() {
					AnimateAndThen(EaseOutCubic(TweenSY(arrow, 0.12f, 1)), true, delegate() {
						AnimateAndThen(Delay(TweenA(arrow, 0.15f, 1), 0.05f), true, f);
						AnimateAndThen(EaseInBack(Delay(TweenS(arrow, 0.3f, 0), 0.05f)), true, delegate() {
							Destroy(arrow);
						});
					});
				});
			});
		});
		// Flight chain, running concurrently with the scale chain: the arrow reaches the target in
		// 0.4 s, spawns smoke and 12 fragments there, then swings back past its aim and settles
		// elastically.
		AnimateAndThen(EaseInBack(TweenP(arrow, 0.4f, p.x, p.y)), true, delegate() {
			make_broken_smoke(@params);
			make_lightning_broken_piece(@params);
			AnimateAndThen(EaseOutCubic(TweenR(arrow, 0.05f, rotation - UnityEngine.Random.Range(32f, 48f))), true, delegate() {
				AnimateAndThen(EaseOutCubic(TweenR(arrow, 0.1f, rotation + UnityEngine.Random.Range(24f, 32f))), true, delegate() {
					EaseOutElastic(TweenR(arrow, 0.6f, rotation));
				});
			});
		});
		make_lightning_smoke(start, @params);
	}
	
	/// <summary>
	/// Any lack of lightning ends here, in the store overlay.
	/// </summary>
	public void no_lightning(Hash @params)
	{
		PresentOverlay<LightningStoreOverlay>();
	}
	
	public void high_number(Hash @params)
	{
		report_high_number();
	}
	
	/// <summary>
	/// Retries every 2 s until the report succeeds; nothing is sent while the user is signed out.
	/// </summary>
	public void report_high_number()
	{
		if (Social.localUser.authenticated)
		{
			string leader_board_id = "YOUR_HIGH_NUMBER_LEADERBOARD_ID";
			Social.ReportScore(Player.highNumber, leader_board_id, delegate(bool s) {
				if (!s) Invoke("report_high_number", 2.0f);
			});
		}
	}
	
	public void high_score(Hash @params)
	{
		report_high_score();
		if (header != null)
		{
			header.HighScore();
		}
	}
	
	public void report_high_score()
	{
		if (Social.localUser.authenticated)
		{
			string leader_board_id = "YOUR_HIGH_SCORE_LEADERBOARD_ID";
			// On success the high score title is asked to reload 5 s later; on failure the report
			// is retried after 2 s.
			Social.ReportScore(Player.highScore, leader_board_id, delegate(bool s) {
				if (s) Invoke("request_high_score_title_reloading", 5.0f);
				if (!s) Invoke("report_high_score", 2.0f);
			});
		}
	}
	
	public void request_high_score_title_reloading()
	{
		HighScoreTitle.needsReload = true;
	}
	
	public void picture_story(Hash @params)
	{
		present_story(@params, I18NModule._("HOW TO PLAY"));
	}
	
	public void picture_cutin(Hash @params)
	{
		present_story(@params, I18NModule._("CAUTION!"));
	}
	
	public void present_story(Hash @params, string title)
	{
		present_story(@params["images"] as List, title);
	}
	
	/// <summary>
	/// The story overlay blocks the event queue, and closing it also ends story mode on Player.
	/// </summary>
	public void present_story(List images, string title)
	{
		is_exclusive = true;
		PresentPuzzleOverlay<PuzzleStoryOverlay>((PuzzleStoryOverlay o) => o.StoryName(title).Images(images)).closeHandler = delegate() {
			is_exclusive = false;
			Player.isStoryMode = false;
		};
	}
	
	public void reward(Hash @params)
	{
		// Any truthy "date" entry selects the daily reward; otherwise the generic reward overlay
		// with no title or message.
		if (RuntimeServices.ToBool(@params["date"]))
		{
			daily_reward(@params);
		}
		else
		{
			special_reward(@params);
		}
	}
	
	public void ad_reward(Hash @params)
	{
		special_reward(@params);
	}
	
	public void tap_reward(Hash @params)
	{
		special_reward(@params, I18NModule._("FREE LIGHTNINGS"), I18NModule._("Just you earned free lightnings!"));
	}
	
	/// <summary>
	/// Both the old value and the amount come from the event; closing the overlay unblocks the
	/// queue and asks Player to request the Olym download.
	/// </summary>
	public void daily_reward(Hash @params)
	{
		is_exclusive = true;
		PresentPuzzleOverlay<PuzzleDailyRewardOverlay>((PuzzleDailyRewardOverlay o) => o.OldValue(RuntimeServices.UnboxInt32(@params["old_value"])).Amount(RuntimeServices.UnboxInt32(@params["lightning"]))).closeHandler = delegate() {
			is_exclusive = false;
			Player.RequestDownloadOlym();
		};
	}
	
	public void special_reward(Hash @params)
	{
		special_reward(@params, null, null);
	}
	
	public void special_reward(Hash @params, string title, string message)
	{
		is_exclusive = true;
		PresentPuzzleOverlay<PuzzleRewardOverlay>((PuzzleRewardOverlay o) => o.TitleName(title).MessageString(message).Amount(RuntimeServices.UnboxInt32(@params["lightning"]))).closeHandler = delegate() {
			is_exclusive = false;
		};
	}
	
	public void request_download_olym(Hash @params)
	{
		is_exclusive = true;
		PresentOverlay<OlymOverlay>().closeHandler = delegate() {
			is_exclusive = false;
		};
	}
	
	public void flash_bottom_up(Hash @params)
	{
		if (bottom_up != null)
		{
			bottom_up.Blink();
		}
	}
	
	/// <summary>
	/// Places each new banner 90 units below those still showing, starting at (212, 392), so a
	/// third concurrent banner appears at y 212; each later banner also starts 0.1 s later.
	/// </summary>
	public void achievement(Hash @params)
	{
		GameObject puzzle_overlay_layer_game_object = GameObject.Find("PuzzleOverlayLayer");
		var g = (GameObject)GameObject.Instantiate(achievement_prefab);
		// Parented to the overlay layer when it exists, so the banner draws above overlays;
		// otherwise to this layer.
		g.transform.parent = puzzle_overlay_layer_game_object != null ? puzzle_overlay_layer_game_object.transform : this.transform;
		g.transform.localPosition = new Vector3(212, 392 - 90 * num_achievement_banners);
		g.transform.localScale = Vector3.one;
		var c = GetChild(g, "Banner").GetComponent<AchievementBanner>();
		c.Lightning(RuntimeServices.UnboxInt32(@params["lightning"]));
		c.delay = num_achievement_banners * 0.1f;
		// Runs when the banner reports finishing and frees its slot for the next banner.
		c.callback = delegate() {
			num_achievement_banners--;
		};
		num_achievement_banners++;
		if (Social.localUser.authenticated)
		{
			string id = (string)RuntimeServices.Coerce(@params["id"], typeof(string));
			Social.ReportProgress(id, 100.0d, delegate(bool s) {
			});
		}
	}
	
	/// <summary>
	/// Tutorial steps by level: 1 hides the UP button, 2 shows a press hint on the first tile, 3
	/// restores the button and points at it, 4 blocks its touches and shows a tap hint, 5 clears
	/// the hints and re-enables touches. Other levels change nothing.
	/// </summary>
	public void tutorial(Hash @params)
	{
		int level = RuntimeServices.UnboxInt32(@params["level"]);
		if (level == 1)
		{
			if (bottom_up != null)
			{
				SetWidgetActive(bottom_up.gameObject, false);
			}
		}
		if (level == 2)
		{
			Vector3 p = new Vector3(280, 1096);
			p = puzzle_space_to_local_space(p);
			make_finger(p, true);
			p += new Vector3(0, 160);
			make_balloon(p, I18NModule._("Press a connected tile 1 sec to STACK."));
		}
		if (level == 3)
		{
			remove_finger();
			remove_balloon();
			if (bottom_up != null)
			{
				SetWidgetActive(bottom_up.gameObject, true);
			}
			Vector3 q = new Vector3(60, -256);
			make_finger(q, false);
			Vector3 p = new Vector3(280, 1096);
			p = puzzle_space_to_local_space(p);
			p += new Vector3(0, 60);
			// Centred horizontally rather than above the tile.
			p.x = 0;
			make_balloon(p, I18NModule._("Tap an UP to make connection."));
		}
		if (level == 4)
		{
			remove_finger();
			remove_balloon();
			if (bottom_up != null)
			{
				AsButton(bottom_up.gameObject).touchEnabled = false;
			}
			Vector3 p = new Vector3(280, 1096);
			p = puzzle_space_to_local_space(p);
			make_finger(p, false);
			p += new Vector3(0, 160);
			make_balloon(p, I18NModule._("Tap a connected tile to ATTACK!"));
		}
		if (level == 5)
		{
			remove_finger();
			remove_balloon();
			if (bottom_up != null)
			{
				AsButton(bottom_up.gameObject).touchEnabled = true;
			}
		}
	}
	
	/// <summary>
	/// Ignored while any hint balloon is up. Otherwise it shows a short balloon over the given
	/// position, clamped like the lost warnings, and removes it after 0.8 s.
	/// </summary>
	public void tutorial_three_match(Hash @params)
	{
		if (balloon != null)
		{
			return;
		}
		Vector3 p = (Vector3)@params["position"];
		p = puzzle_space_to_local_space(p);
		p += new Vector3(0, 60);
		float x = p.x;
		p.x = Mathf.Clamp(x, -100, 100);
		make_balloon(p, I18NModule._("It requires three or more connection."));
		float arrow_x = x - p.x;
		Vector3 arrow_position = GetChild(balloon, "Arrow").transform.localPosition;
		arrow_position.x = arrow_x;
		GetChild(balloon, "Arrow").transform.localPosition = arrow_position;
		float shadow_x = x - p.x - 4;
		Vector3 shadow_position = GetChild(balloon, "ShadowArrow").transform.localPosition;
		shadow_position.x = shadow_x;
		GetChild(balloon, "ShadowArrow").transform.localPosition = shadow_position;
		Invoke("delayed_tutorial_three_match", 0.8f);
	}
	
	public void delayed_tutorial_three_match()
	{
		remove_balloon();
	}
	
	public void tutorial_bomb(Hash @params)
	{
		present_story(new List(new object[] { "tutorial_bomb" }, true), null);
	}
	
	/// <summary>
	/// Like tutorial_three_match, but after the balloon goes a story page follows 0.2 s later.
	/// </summary>
	public void tutorial_use_tap(Hash @params)
	{
		if (balloon != null)
		{
			return;
		}
		Vector3 p = (Vector3)@params["position"];
		p = puzzle_space_to_local_space(p);
		p += new Vector3(0, 60);
		float x = p.x;
		p.x = Mathf.Clamp(x, -100, 100);
		make_balloon(p, I18NModule._("Hey, Wait!"));
		float arrow_x = x - p.x;
		Vector3 arrow_position = GetChild(balloon, "Arrow").transform.localPosition;
		arrow_position.x = arrow_x;
		GetChild(balloon, "Arrow").transform.localPosition = arrow_position;
		float shadow_x = x - p.x - 4;
		Vector3 shadow_position = GetChild(balloon, "ShadowArrow").transform.localPosition;
		shadow_position.x = shadow_x;
		GetChild(balloon, "ShadowArrow").transform.localPosition = shadow_position;
		Invoke("delayed_tutorial_use_tap", 0.8f);
	}
	
	public void delayed_tutorial_use_tap()
	{
		remove_balloon();
		Invoke("present_tutorial_use_tap", 0.2f);
	}
	
	public void present_tutorial_use_tap()
	{
		present_story(new List(new object[] { "tutorial_collect" }, true), null);
	}
	
	/// <summary>
	/// Same sequence as tutorial_use_tap, ending in a different story page.
	/// </summary>
	public void tutorial_use_stack(Hash @params)
	{
		if (balloon != null)
		{
			return;
		}
		Vector3 p = (Vector3)@params["position"];
		p = puzzle_space_to_local_space(p);
		p += new Vector3(0, 60);
		float x = p.x;
		p.x = Mathf.Clamp(x, -100, 100);
		make_balloon(p, I18NModule._("Hey, Wait!"));
		float arrow_x = x - p.x;
		Vector3 arrow_position = GetChild(balloon, "Arrow").transform.localPosition;
		arrow_position.x = arrow_x;
		GetChild(balloon, "Arrow").transform.localPosition = arrow_position;
		float shadow_x = x - p.x - 4;
		Vector3 shadow_position = GetChild(balloon, "ShadowArrow").transform.localPosition;
		shadow_position.x = shadow_x;
		GetChild(balloon, "ShadowArrow").transform.localPosition = shadow_position;
		Invoke("delayed_tutorial_use_stack", 0.8f);
	}
	
	public void delayed_tutorial_use_stack()
	{
		remove_balloon();
		Invoke("present_tutorial_use_stack", 0.2f);
	}
	
	public void present_tutorial_use_stack()
	{
		present_story(new List(new object[] { "tutorial_stage5" }, true), null);
	}
	
	/// <summary>
	/// The finger is offset from p so its tip lands on the target, using a different offset for
	/// press and tap poses. It starts fully transparent and fades in over 0.25 s after a 0.8 s
	/// wait.
	/// </summary>
	public void make_finger(Vector3 p, bool is_press)
	{
		finger = (GameObject)Instantiate(attention_finger_prefab);
		finger.transform.parent = this.transform;
		finger.transform.localPosition = p + (!is_press ? new Vector3(38, -60) : new Vector3(33, -40));
		finger.transform.localScale = Vector3.one;
		finger.GetComponent<AttentionFinger>().isPress = is_press;
		finger.GetComponent<UIWidget>().alpha = 0;
		Delay(EaseInOutSine(TweenA(finger, 0.25f, 1)), 0.8f);
	}
	
	public void remove_finger()
	{
		if (finger != null)
		{
			Destroy(finger);
			finger = null;
		}
	}
	
	/// <summary>
	/// Replaces the balloon reference without removing an older balloon; callers call
	/// remove_balloon first or check that balloon is null.
	/// </summary>
	public void make_balloon(Vector3 p, string text)
	{
		balloon = (GameObject)Instantiate(balloon_prefab);
		balloon.transform.parent = this.transform;
		balloon.transform.localPosition = p;
		balloon.transform.localScale = Vector3.zero;
		GetChild(balloon, "Label").GetComponent<UILabel>().text = text;
		EaseOutBack(TweenS(balloon, 0.4f, 1));
	}
	
	/// <summary>
	/// The local copy keeps the closure on this instance, so the field can be cleared at once and a
	/// new balloon made while the old one is still shrinking.
	/// </summary>
	public void remove_balloon()
	{
		if (balloon != null)
		{
			GameObject b = balloon;
			AnimateAndThen(EaseInBack(TweenS(b, 0.2f, 0)), true, delegate() {
				Destroy(b);
			});
			balloon = null;
		}
	}
	
	public void make_broken_smoke(Hash @params)
	{
		Vector3 origin = (Vector3)@params["position"];
		origin = puzzle_space_to_local_space(origin);
		var g = (GameObject)GameObject.Instantiate(broken_smoke_prefab);
		g.transform.parent = this.transform;
		g.transform.localPosition = origin;
		g.transform.localScale = Vector3.one;
	}
	
	public void make_explosion(Hash @params)
	{
		Vector3 origin = (Vector3)@params["position"];
		origin = puzzle_space_to_local_space(origin);
		var g = (GameObject)GameObject.Instantiate(explosion_prefab);
		g.transform.parent = this.transform;
		g.transform.localPosition = origin;
		g.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Piece particles fly from the broken piece to where the origin piece is moving. Their count
	/// is max(1, round(gain / atk × zip_count / all)), drawn digit by digit as in stacked, starting
	/// at scale 0.5. For example, gain 90, atk 1, zip 2 of 3 gives 60: six particles at place 1,
	/// scale 0.75.
	/// </summary>
	public void make_stacked_piece_particles(Hash @params, Hash side_effect)
	{
		float old_score = RuntimeServices.UnboxSingle(side_effect["old_score"]);
		float score = RuntimeServices.UnboxSingle(side_effect["score"]);
		float max = RuntimeServices.UnboxSingle(side_effect["all"]);
		float zip_count = RuntimeServices.UnboxSingle(@params["zip_count"]);
		float atk = !RuntimeServices.ToBool(@params["is_sword"]) ? 1 : Player.atk;
		long total = (long)Mathf.Max(1, Mathf.Round((score - old_score) / atk * (zip_count / max)));
		Vector3 origin = (Vector3)@params["position"];
		origin = puzzle_space_to_local_space(origin);
		Piece origin_piece = @params["origin"] as Piece;
		// Reads targetPosition on every call, so the particles chase the piece while it moves.
		CompilerGenerated.Vector3Provider new_origin = delegate() {
			return puzzle_space_to_local_space(origin_piece.targetPosition);
		};
		object texture = @params["texture"];
		float total_log = Mathf.Log10(total);
		int a = 0;
		float scale = 0.5f;
		int c = 0;
		while (total > 0)
		{
			if (a >= total_log - 3)
			{
				for (int j = 0; j < (int)(total % 10); j++)
				{
					var g = (GameObject)GameObject.Instantiate(piece_particle_prefab);
					g.transform.parent = this.transform;
					g.GetComponent<PieceParticle>().Initialize(c, origin, new_origin, scale, (string)RuntimeServices.Coerce(texture, typeof(string)));
				}
			}
			total = total / 10;
			scale += 0.25f;
			c++;
			a++;
		}
	}
	
	/// <summary>
	/// Centre of the slot's UnitImage child, taken to world space and back into this layer's local
	/// space; it requires a non-null unit_layer.
	/// </summary>
	public Vector3 unit_position_of(int slot)
	{
		UnitCell cell = unit_layer.cellAt(slot);
		Transform transform = cell.gameObject.transform.Find("UnitImage");
		Vector3 p = transform.TransformPoint(Vector3.zero);
		p = gameObject.transform.InverseTransformPoint(p);
		return p;
	}
	
	/// <summary>
	/// Same conversion, for the slot's exp meter background.
	/// </summary>
	public Vector3 exp_meter_position_of(int slot)
	{
		UnitCell cell = unit_layer.cellAt(slot);
		Transform transform = cell.gameObject.transform.Find("EXPMeterBackground");
		Vector3 p = transform.TransformPoint(Vector3.zero);
		p = gameObject.transform.InverseTransformPoint(p);
		return p;
	}
	
	public void make_stacked_piece_slime(Hash @params)
	{
		Piece piece = @params["origin"] as Piece;
		CompilerGenerated.Vector3Provider target = delegate() {
			return puzzle_space_to_local_space(piece.piecePosition);
		};
		make_piece_slime(@params, target, true);
	}
	
	/// <summary>
	/// Draws one slime in the piece's colour from the broken piece, rooted 20 above the origin
	/// piece's score-label point, toward the point d returns. Its duration is 0.6 to 1.0 s, taken
	/// from piece_slime_scale.
	/// </summary>
	public void make_piece_slime(Hash @params, CompilerGenerated.Vector3Provider d, bool fast)
	{
		Vector3 position = (Vector3)@params["position"];
		position = puzzle_space_to_local_space(position);
		Piece origin = @params["origin"] as Piece;
		Vector3 root = to_score_effect_position(origin.piecePosition, 0) + new Vector3(0, 20);
		Color c = BrokenPiece.randomColorOf(RuntimeServices.UnboxInt32(@params["color_index"]));
		double duration = 0.6 + 0.4 * Mathf.Clamp(piece_slime_scale, 0, 1);
		var g = (GameObject)GameObject.Instantiate(piece_slime_prefab);
		g.transform.parent = this.transform;
		g.GetComponent<UIWidget>().color = c;
		g.GetComponent<PieceSlime>().Initialize(position, root, (float)duration, d, fast);
	}
	
	public void make_lightning_broken_piece(Hash @params)
	{
		Vector3 origin = (Vector3)@params["position"];
		origin = puzzle_space_to_local_space(origin);
		int color_index = RuntimeServices.UnboxInt32(@params["color_index"]);
		// Always twelve fragments, each shrunk to between 0.5 and 0.8 of its prefab scale.
		for (int i = 0; i < 12; i++)
		{
			var g = (GameObject)GameObject.Instantiate(broken_piece_prefab);
			g.transform.parent = this.transform;
			g.GetComponent<BrokenPiece>().Initialize(origin, checked((uint)color_index));
			g.transform.localScale = g.transform.localScale * UnityEngine.Random.Range(0.5f, 0.8f);
		}
	}
	
	public void make_lightning_smoke(Vector3 p, Hash @params)
	{
		// Two puffs at the launch point, the second starting 0.15 s later.
		for (int i = 0; i < 2; i++)
		{
			var g = (GameObject)GameObject.Instantiate(lightning_smoke_prefab);
			g.transform.parent = this.transform;
			g.transform.localPosition = p;
			g.transform.localScale = Vector3.one;
			g.GetComponent<LightningSmoke>().delay = i * 0.15f;
		}
	}
	
	/// <summary>
	/// n is truncated to a whole count; each puff is delayed 0.1 s more than the one before.
	/// </summary>
	public void make_attack_smoke(float n)
	{
		for (int i = 0; i < (int)n; i++)
		{
			var g = (GameObject)GameObject.Instantiate(attack_smoke_prefab);
			g.transform.parent = this.transform;
			g.transform.localPosition = monster_position();
			g.transform.localScale = Vector3.one;
			g.GetComponent<AttackSmoke>().delay = i * 0.1f;
		}
	}
	
	public void make_monster_smoke(float n)
	{
		for (int i = 0; i < (int)n; i++)
		{
			var g = (GameObject)GameObject.Instantiate(broken_monster_smoke_prefab);
			g.transform.parent = this.transform;
			g.transform.localPosition = monster_position();
			g.transform.localScale = Vector3.one;
			g.GetComponent<BrokenMonsterSmoke>().delay = i * 0.15f;
		}
	}
	
	/// <summary>
	/// p is in puzzle space; the label goes 120 + oy units above it, with x clamped to ±200.
	/// </summary>
	public void display_score(long n, string detail, Vector3 p, float oy)
	{
		p = to_score_effect_position(p, oy);
		var g = (GameObject)GameObject.Instantiate(score_display_prefab);
		g.transform.parent = this.transform;
		g.GetComponent<ScoreDisplay>().Initialize(n, detail, p);
	}
	
	/// <summary>
	/// One multiplier badge per unit slot 0 to 2, spaced 60 apart and 120 above p; empty slots are
	/// skipped.
	/// </summary>
	public void display_unit_factors(Vector3 p)
	{
		p = to_score_effect_position(p, 0);
		display_unit_factor(Player.units[0], p + new Vector3(-60, 120), RGB(0x4A9FA7));
		display_unit_factor(Player.units[1], p + new Vector3(0, 120), RGB(0x175D60));
		display_unit_factor(Player.units[2], p + new Vector3(60, 120), RGB(0xECE632));
	}
	
	public void display_unit_factor(Unit u, Vector3 p, Color c)
	{
		if (u != null)
		{
			var g = (GameObject)GameObject.Instantiate(unit_factor_prefab);
			g.transform.parent = this.transform;
			g.transform.localPosition = p;
			g.transform.localScale = Vector3.one;
			g.transform.Find("Background").gameObject.GetComponent<UIWidget>().color = c;
			g.transform.Find("Label").gameObject.GetComponent<UILabel>().text = new StringBuilder("x").Append(u.atk).ToString();
			// Stays fully visible for 0.2 s, fades out over 0.3 s, then destroys itself.
			AnimateAndThen(Delay(EaseOutSine(FromA(TweenA(g, 0.3f, 0), 1)), 0.2f), true, delegate() {
				Destroy(g);
			});
		}
	}
	
	/// <summary>
	/// Falls back to the fixed local point (139, 414) without a header; otherwise the header's
	/// world position mapped into this layer and raised 10 units.
	/// </summary>
	public Vector3 monster_position()
	{
		if (header == null)
		{
			return new Vector3(139, 414);
		}
		Vector3 monster_position = header.monsterPosition;
		monster_position = gameObject.transform.InverseTransformPoint(monster_position);
		monster_position += new Vector3(0, 10);
		return monster_position;
	}
	
	/// <summary>
	/// For example, puzzle point (600, 500) maps to (280, 419), is raised to y 539 and clamped to x
	/// 200.
	/// </summary>
	public Vector3 to_score_effect_position(Vector3 p, float oy)
	{
		p = puzzle_space_to_local_space(p) + new Vector3(0, 120 + oy);
		p.x = Mathf.Clamp(p.x, -200, 200);
		return p;
	}
	
	public Vector3 puzzle_space_to_local_space(Vector3 p)
	{
		float x = p.x - 320;
		// Maps puzzle space (origin top-left, y down, 640x1136) to this layer's local space
		// (origin centred, y up); the constants collapse to y = 919 - p.y, e.g. a piece at (280,
		// 1096) lands at (-40, -177).
		float y = 568 - (540 - (1136 - p.y)) - 255 - 18 + 28;
		return new Vector3(x, y);
	}
}
