/*
 * Runs a level-select map screen. Start reads each level's medal value from the profile to pick
 * its icon, hide locked levels and find the current level of the normal and collection sets, then
 * builds dotted paths from Graf points and places the map and a finger marker. switchButtons swaps
 * between the two sets partway through a dark-panel blink. buttonClick selects a level button, and
 * a second click on the same button calls playLevel, which chooses a scene from the number in the
 * button name. The map pans through hover-zone coroutines or by dragging, clamped to borders that
 * resizeMap recomputes whenever the camera aspect changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace game {

	public class TmpMapScene : MonoBehaviour {

		public GameObject map;
		/// <summary>
		/// Added to the left borders and subtracted from the right borders in resizeMap, so it
		/// narrows the area the map edges are clamped against.
		/// </summary>
		public Vector3 border_offset;
		public GameObject bubble;
		public GameObject complete_se_text;
		public GameObject complete_ce_text;
		public Text anh_count_text;

		/// <summary>
		/// Map units per second. The hover shift coroutines multiply it by Time.deltaTime.
		/// </summary>
		public float shift_speed = 100;

		public Image dark_panel;
		/// <summary>
		/// Levels numbered up to this value use index 0 of each icon list and of fingers_icon;
		/// higher-numbered levels use index 1.
		/// </summary>
		public int icon_border_level = 5;

		public GameObject collect_levels_tutor, minigame_tutor, bonus_lvl_tutor;

		/// <summary>
		/// Index i holds level i+1. collect_levels index j holds level standard_levels.Count + j +
		/// 1, and every method that looks up a level by number relies on this order.
		/// </summary>
		public List<GameObject> standard_levels;
		public List<GameObject> collect_levels;
		public List<GameObject> mini_levels;
		public List<GameObject> mini_collect_levels;

		/// <summary>
		/// Needs four entries, one for each level band in updateMapPosition.
		/// </summary>
		public List<Vector2> map_positions;
		public List<Sprite> gold_icon;
		public List<Sprite> silver_icon;
		public List<Sprite> bronze_icon;
		public List<Sprite> standard_icon;
		public List<Sprite> fingers_icon;
		/// <summary>
		/// Level numbers that carry a puzzle part, used by showBubble to pick a PuzzleStatus.
		/// </summary>
		public List<int> puzzle_levels;
		/// <summary>
		/// Paired by index with the race_levels table in disableMiniGames, so it can hold at most
		/// as many entries as that table.
		/// </summary>
		public List<GameObject> bonus_levels;

		public GameObject finger;

		/* Paths */
		public GameObject path_graf;
		public GameObject path_graf_CE;
		public GameObject point_template_SE;
		public GameObject point_template_CE;
		/// <summary>
		/// Element 0 is the scene template itself and the rest are its clones, one per Graf point.
		/// showPath treats every 5 points as one level's segment.
		/// </summary>
		List<GameObject> path_points_SE;
		List<GameObject> path_points_CE;
		/// <summary>
		/// Parent of the template; switchButtons turns the whole SE or CE road on and off through
		/// it.
		/// </summary>
		GameObject road_SE;
		GameObject road_CE;

		private bool standard_levels_visible = true;
		/// <summary>
		/// Button last selected in each set. buttonClick compares a click with it to choose between
		/// selecting and playing.
		/// </summary>
		private Button standard_current_level;
		private Button collect_current_level;
		private Text bubble_text;
        private RectTransform map_rect;
		private enum MapShiftSide {
			LEFT     = 0,
			RIGHT    = 1,
			TOP      = 2,
			BOTTOM   = 3
		}

		//last level
		private int max_standard_count = 1;
		private int max_collect_count = 1;

		/// <summary>
		/// Starts at 0, so the first Update always sees a different aspect and calls resizeMap,
		/// which fills the border fields before any drag clamps against them.
		/// </summary>
		private float current_aspect;
		private float blink_time = 0.5f;
		private Coroutine horisontal_shift_c = null;
		private Coroutine vertical_shift_c = null;
		/// <summary>
		/// Screen corners in the map's anchoredPosition units, filled by resizeMap.
		/// </summary>
		private Vector2 border_left_top;
		private Vector2 border_left_bottom;
		private Vector2 border_right_top;
		private Vector2 border_right_bottom;
		private Vector2 default_map_position;
		/// <summary>
		/// Reset on every drag frame, so each frame applies only the mouse movement since the
		/// previous frame.
		/// </summary>
		private Vector3 start_mouse_position;
		private Vector3 start_map_position;
		private bool drag_enabled = false;
		MapBubble map_bubble;
		public enum PuzzleStatus
		{
			NONE = 0,
			HIDDEN = 1,
			FOUND = 2
		}
		/* Finger hint */
		Image finger_sprite;
		// Use this for initialization
		void Start () {
			CSoundManager.SetAllSoundVolume ();
			// Medal values: 0 locked, -1 open but not completed, 1 to 3 bronze, silver and gold.
			// On first launch levels 1 and 51 are marked open.
			if(CProfileManager.getProperty("level1_medal") == 0)
			{
				CProfileManager.setProperty("level1_medal", -1);
				CProfileManager.setProperty("level51_medal", -1);
				CProfileManager.saveProfile();
			}
			map_rect = map.GetComponent<RectTransform>();
            default_map_position = map_rect.anchoredPosition;

            map_bubble = new MapBubble(bubble, map, gameObject);

			int total_levels = standard_levels.Count + collect_levels.Count;
			int total_really_complete_levels = 0;

			// Fallback current levels in case no level has medal -1.
			standard_current_level = standard_levels [standard_levels.Count - 1].GetComponent<Button> ();
			collect_current_level =  collect_levels [collect_levels.Count - 1].GetComponent<Button> ();

			// Walks from the highest level down, so the lowest-numbered open level is assigned
			// last and wins. If levels 3 and 7 are both -1, 7 is taken first and then replaced by
			// 3.
			for (int i = total_levels; i >= 1; --i) {
				int medal_type = CProfileManager.getProperty ("level"+i+"_medal");
                // Level numbers past the standard count map into collect_levels; with 50 standard
                // levels, level 53 becomes collect_levels[2].
                GameObject game_level = i <= standard_levels.Count ? standard_levels[i-1] : collect_levels[i - standard_levels.Count - 1];
				

				// Values outside -1..3 leave the button's icon as it is.
				switch (medal_type) {
				case 0:
					game_level.GetComponent<Image> ().sprite = i <= icon_border_level? standard_icon[0] : standard_icon[1];
					game_level.GetComponent<RectTransform> ().sizeDelta = new Vector2 (90, 90);
					if(!GameController.isMapCheats)
						game_level.SetActive (false);
					break;
				case -1:
					game_level.GetComponent<Image> ().sprite = i <= icon_border_level? standard_icon[0] : standard_icon[1];
					game_level.GetComponent<RectTransform> ().sizeDelta = new Vector2 (90, 90);
					if(i <= standard_levels.Count)
						standard_current_level = game_level.GetComponent<Button> ();
					else
						collect_current_level = game_level.GetComponent<Button>();
					break;
				case 3:
                    game_level.GetComponent<Image>().sprite = i <= icon_border_level ? gold_icon[0] : gold_icon[1];
					total_really_complete_levels++;
					break;
				case 2:
                    game_level.GetComponent<Image>().sprite = i <= icon_border_level ? silver_icon[0] : silver_icon[1];
					total_really_complete_levels++;
					break;
				case 1:
                    game_level.GetComponent<Image>().sprite = i <= icon_border_level ? bronze_icon[0] : bronze_icon[1];
					total_really_complete_levels++;
					break;
				}
			}

			/* Initialise paths */
			path_points_SE = new List<GameObject> ();
			path_points_CE = new List<GameObject> ();
			road_SE = point_template_SE.transform.parent.gameObject;
			road_CE = point_template_CE.transform.parent.gameObject;

			createPaths(path_graf, point_template_SE, path_points_SE);
			createPaths (path_graf_CE, point_template_CE, path_points_CE);

			// Button names must have the form Level_<n>, or int.Parse throws.
			max_standard_count = int.Parse(standard_current_level.name.Replace("Level_", string.Empty));
            max_collect_count = int.Parse(collect_current_level.name.Replace("Level_", string.Empty));

            if (max_standard_count == 1) {
				standard_levels [0].SetActive (true);
			}
			// A completed last normal level counts the current level as done too. With 50 normal
			// levels, current level 12 and the last one not done, the text reads 11/50.
			complete_se_text.GetComponent<Text>().text = (((CProfileManager.getProperty("level" + standard_levels.Count + "_medal")) > 0)?max_standard_count:(max_standard_count - 1 ))+ "/" + standard_levels.Count;
			// Converts the collection level number into a count by subtracting 50 or 51. Current
			// collection level 55 with the last level not done gives 4.
			complete_ce_text.GetComponent<Text> ().text = ((CProfileManager.getProperty("level" + total_levels + "_medal") > 0) ? max_collect_count - 50 : max_collect_count - 51) + "/" + collect_levels.Count;
			anh_count_text.text = CProfileManager.getProperty("all_anh_parts")+"/ 20";

			finger.transform.position = standard_current_level.transform.position;

			finger_sprite = CommonIncludes.getChildGameObject(finger, "finger_img").GetComponent<Image>();
			finger_sprite.sprite = fingers_icon[max_standard_count <= icon_border_level? 0 : 1];

			updateMapPosition ();
			// A negative full_time reveals points 0 to (max-1)*5 at once; for level 4 that is
			// points 0 to 15. For level 1 showPath rejects the range and shows nothing.
			StartCoroutine (showPath (path_points_SE, 0, (max_standard_count-1) * 5, -1));
			showFirstTimeLevel ();

			// The collection set opens once the last normal level has a medal in collector mode.
			// Its tutor shows only once, because the enable flag is saved.
			if (CProfileManager.getProperty("level" + standard_levels.Count + "_medal") > 0 && GameController.isCollectorMode) {
				if (CProfileManager.getProperty("collect_levels_enable") == 0) {
					collect_levels_tutor.SetActive(true);
					finger.transform.position = collect_levels_tutor.transform.position;

					CProfileManager.setProperty("collect_levels_enable", 1);
					CProfileManager.saveProfile();
				}
			} 
			else 
			{
				// Without collection access the switch button is hidden unless map cheats are on.
				if(!GameController.isMapCheats)
					CommonIncludes.getChildGameObject(map, "SwitchLevels").SetActive(false);
			}
			disableMiniGames ();
		}

		/// <summary>
		/// Level bands 1–5, 6–19 and 20–39 pick map_positions 0 to 2, and anything else picks 3. A
		/// collection level numbered 51 or above therefore always uses index 3.
		/// </summary>
		void updateMapPosition() {
			int value = standard_levels_visible ? max_standard_count : max_collect_count;

			if (value >= 1 && value <= 5) {
				map_rect.anchoredPosition = map_positions [0];
			} else if(value >= 6 && value <= 19) {
				map_rect.anchoredPosition = map_positions [1];
			} else if(value >= 20 && value <= 39) {
				map_rect.anchoredPosition = map_positions [2];
			} else {
				map_rect.anchoredPosition = map_positions [3];
			}

            // Stored so that resizeMap resets the map to the position of the current band.
            default_map_position = map_rect.anchoredPosition;
		}

		/// <summary>
		/// Reuses the template as point 0 and clones it for the other Graf points. Unity copies the
		/// template's inactive state, so every point starts hidden until showPath runs.
		/// </summary>
		void createPaths(GameObject _path, GameObject _template, List<GameObject> holder) {
			Graf graf = _path.GetComponent<Graf> ();
			_template.transform.position = graf.points [0];
			_template.SetActive (false);
			holder.Add(_template);
			for (int i = 1; i < graf.points.Count; ++i) {
				GameObject inst = GameObject.Instantiate (_template, _template.transform.parent);
				inst.transform.position = graf.points [i];
				holder.Add(inst);
			}
		}

		/// <summary>
		/// Hides every point from 'from' to the end, then reveals from..to. Each point, the first
		/// included, waits full_time/(to-from); from 10 to 15 over 0.5 gives 0.1 s per point, six
		/// points, 0.6 s in all.
		/// </summary>
		IEnumerator showPath(List<GameObject> points, int from, int to, float full_time) {
			print("SHOW  from:" + from + "  to:" + to);
			if(to <= from || to >= points.Count || from < 0)
				yield break;
			
			for(int i = from; i < points.Count; ++i) {
				points[i].SetActive(false);
			}

			float show_time = full_time/(to- from);

			for(int i = from; i <= to; ++i) {
				if(full_time >= 0)
					yield return new WaitForSeconds(show_time);
				points[i].SetActive(true);
			}
		}

		/// <summary>
		/// Cycles a red highlight through from..to, wrapping back to from after to, and runs until
		/// the coroutine is stopped.
		/// </summary>
		IEnumerator animPath(List<GameObject> points, int from, int to, float pause_time) {
			if(to <= from || to > points.Count)
				yield break;

			int current_point = from;

			while(true) {
				points[current_point].GetComponent<Image>().color = Color.red;
				yield return new WaitForSeconds(pause_time);
				points[current_point].GetComponent<Image>().color = Color.white;
				current_point = current_point == to? from : current_point + 1;
			}
		}

		/// <summary>
		/// Runs only the first time a level is reached, because the _firsttime flag is saved right
		/// away. The button starts at scale 0 and the finger fully transparent.
		/// </summary>
		void showFirstTimeLevel() {
			int _cur_level = standard_levels_visible? max_standard_count : max_collect_count;
			// Collection levels are looked up by level number, using the same index mapping as in
			// Start.
			RectTransform _button_rect = (standard_levels_visible? standard_levels[_cur_level - 1] : collect_levels[_cur_level - standard_levels.Count - 1]).GetComponent<RectTransform>();
			print(">>> cur level: " + _cur_level);
			if(CProfileManager.getProperty("level" + _cur_level + "_firsttime") == 0) {
				Image finger_image = finger.GetComponentInChildren<Image>(true);
				_button_rect.localScale = new Vector3(0, 0, 0);
				finger_image.color = new Color(1, 1, 1, 0);

				StartCoroutine(CommonIncludes.doAfterSeconds(0, () => {
					// Draws only the last 5-point segment, from the previous level to this one; the
					// collection path counts from its own first level.
					int _path_level = standard_levels_visible? _cur_level : _cur_level - standard_levels.Count;
					StartCoroutine(showPath(standard_levels_visible? path_points_SE : path_points_CE, (_path_level - 2) * 5, (_path_level-1) * 5, 0.5f));
				}));

				// After 0.5 s the button grows and the finger fades in, both over 1 second, while
				// the AudioSource plays.
				StartCoroutine(CommonIncludes.doAfterSeconds(0.5f, () => {
					StartCoroutine(CommonIncludes.universalTimeLerp(0, 1, 1, (v) => {
						_button_rect.localScale = new Vector3(v, v, v);
					}));
					StartCoroutine(CommonIncludes.universalTimeLerp(0, 1, 1, (v) => {
						finger_image.color = new Color(1, 1, 1, v);
					}));
					GetComponent<AudioSource>().Play();
				}));


				CProfileManager.setProperty("level" + _cur_level + "_firsttime", 1);
				CProfileManager.saveProfile();
			}
		}
		// Update is called once per frame
		void Update () {
			// Checking the aspect every frame recomputes the borders after resolution or
			// orientation changes.
			if (current_aspect != Camera.main.aspect) {
				resizeMap ();
			}
			drag();
		}

		/// <summary>
		/// Shows the dark panel for blink_time*2 and swaps the sets at blink_time, so the swap
		/// happens while the panel is still shown.
		/// </summary>
		public void switchButtons(Button _button) {

			Color panel_color = dark_panel.color;
			dark_panel.gameObject.SetActive(true);
			StartCoroutine (CommonIncludes.universalPingPongLerp(0, 1, blink_time, true, (v) => {
				panel_color.a = v;
				dark_panel.color = panel_color;
			}));
			StartCoroutine (CommonIncludes.doAfterSeconds (blink_time*2, () =>  {
				dark_panel.gameObject.SetActive(false);
			}));

			StartCoroutine (CommonIncludes.doAfterSeconds (blink_time, () =>  {
				standard_levels_visible = !standard_levels_visible;

				// Locked normal levels stay hidden, as in Start, unless map cheats are on.
				standard_levels.ForEach(s => s.SetActive(standard_levels_visible && (GameController.isMapCheats || CProfileManager.getProperty("level" + (standard_levels.IndexOf(s) + 1) + "_medal") != 0)));
				// Mini levels are shown with the normal set here; disableMiniGames then hides the
				// locked ones again.
				mini_levels.ForEach(s => s.SetActive(standard_levels_visible));
				collect_levels.ForEach(s => s.SetActive(!standard_levels_visible));
				mini_collect_levels.ForEach(s => s.SetActive(!standard_levels_visible));

				updateMapPosition();

				collect_levels_tutor.SetActive(false);

				disableMiniGames();

				// Hides the collection buttons after the current one. With 50 normal levels and
				// current level 53, indices 3 and up, levels 54 onward, are hidden.
				for(int i = max_collect_count - standard_levels.Count;  i < collect_levels.Count; ++i) {
					collect_levels[i].SetActive(false);
				}

				showFirstTimeLevel ();

				finger.transform.position = standard_levels_visible ? standard_current_level.transform.position : collect_current_level.transform.position;
				// The finger icon is chosen from max_standard_count even while the collection set
				// is shown.
				finger_sprite.sprite = fingers_icon[max_standard_count <= icon_border_level? 0 : 1];
				

				road_SE.SetActive(standard_levels_visible);
				road_CE.SetActive(!standard_levels_visible);

				complete_se_text.SetActive(standard_levels_visible);
				complete_ce_text.SetActive(!standard_levels_visible);
			}));
		}

		/// <summary>
		/// Each mini level appears only after a given normal level has a medal above 0; otherwise
		/// it is hidden. With map cheats on, nothing is hidden.
		/// </summary>
		void disableMiniGames() {
			if(GameController.isMapCheats)	return;
			GameObject level = mini_levels.Find((lev) => lev.name == "Level_101");
			if(CProfileManager.getProperty("level6_medal") <= 0) {
				level.SetActive(false);
			}else {
				showMiniGameHint(level);
			}

			level = mini_levels.Find((lev) => lev.name == "Level_102");
			if(CProfileManager.getProperty("level18_medal") <= 0) {
				level.SetActive(false);
			}else {
				showMiniGameHint(level);
			}

			level = mini_levels.Find((lev) => lev.name == "Level_103");
			if(CProfileManager.getProperty("level30_medal") <= 0) {
				level.SetActive(false);
			} else {
				showMiniGameHint(level);	
			}

			level = mini_levels.Find((lev) => lev.name == "Level_104");
			if(CProfileManager.getProperty("level42_medal") <= 0) {
				level.SetActive(false);
			}else {
				showMiniGameHint(level);
			}

			level = mini_levels.Find((lev) => lev.name == "Level_1001");
			if(CProfileManager.getProperty("level12_medal") <= 0) {
				level.SetActive(false);
			} else{
				showMiniGameHint(level);
			}

			level = mini_levels.Find((lev) => lev.name == "Level_1002");
			if(CProfileManager.getProperty("level24_medal") <= 0) {
				level.SetActive(false);
			} else {
				showMiniGameHint(level);	
			}

			level = mini_levels.Find((lev) => lev.name == "Level_1003");
			if(CProfileManager.getProperty("level36_medal") <= 0) {
				level.SetActive(false);
			}else {
				showMiniGameHint(level);
			}

			level = mini_levels.Find((lev) => lev.name == "Level_1004");
			if(CProfileManager.getProperty("level48_medal") <= 0) {
				level.SetActive(false);
			} else {
				showMiniGameHint(level);
			}

			// bonus_levels[i] unlocks with the medal of level race_levels[i].
			int[] race_levels = new int[]{4, 9, 16, 20, 25, 29, 33, 39, 44, 49};
			for(int i = 0; i < bonus_levels.Count; ++i) {
				if(CProfileManager.getProperty("level"+ race_levels[i]  +"_medal") <= 0) {
					bonus_levels[i].SetActive(false);
				}else {
					bonusLevelsHint(bonus_levels[i]);
				}
			}
		}
		/// <summary>
		/// While the level's best total is still 0, its aura is shown, and the shared minigame
		/// tutor is placed on it once per level through the map_t flag. When several qualify in one
		/// pass, the last one handled keeps the tutor.
		/// </summary>
		void showMiniGameHint(GameObject mini_game)
		{
			int number_level = int.Parse(mini_game.name.Replace("Level_", string.Empty));
			if(CProfileManager.getProperty("level" + number_level + "_best_total") == 0)
			{
				CommonIncludes.getChildGameObject(mini_game, "aura").SetActive(true);
				if (CProfileManager.getProperty("level" + number_level + "map_t") == 0) 
				{
					if(number_level == 1005)
					{
						// For level 1005 the tutor's pivot y is negated, mirroring its placement
						// vertically around the button.
						var pivot  = minigame_tutor.GetComponent<RectTransform>().pivot;
						minigame_tutor.GetComponent<RectTransform>().pivot = new Vector2(pivot.x, -pivot.y); 
					}
					minigame_tutor.transform.position = mini_game.transform.position;
					minigame_tutor.SetActive(true);
					CProfileManager.setProperty("level" + number_level + "map_t", 1);
					CProfileManager.saveProfile();
				}
				
			}
		}
		/// <summary>
		/// Same aura and one-time tutor logic as showMiniGameHint, using the bonus tutor.
		/// </summary>
		void bonusLevelsHint(GameObject bonusLevel)
		{
			int number_level = int.Parse(bonusLevel.name.Replace("Level_", string.Empty));
			if(CProfileManager.getProperty("level" + number_level + "_best_total") == 0)
			{
				CommonIncludes.getChildGameObject(bonusLevel, "aura").SetActive(true);
				if (CProfileManager.getProperty("level" + number_level + "map_t") == 0) 
				{
					bonus_lvl_tutor.transform.position = bonusLevel.transform.position;
					bonus_lvl_tutor.SetActive(true);
					CProfileManager.setProperty("level" + number_level + "map_t", 1);
					CProfileManager.saveProfile();
				}
				
			}
		}

		void resizeMap() {
			current_aspect = Camera.main.aspect;

			// Viewport corners are converted to world points and scaled by 100 into the units
			// compared with anchoredPosition.
			border_left_top = Camera.main.ViewportToWorldPoint(new Vector2(0, 1))*100 + border_offset;
			border_left_bottom = Camera.main.ViewportToWorldPoint(new Vector2(0, 0))*100 + border_offset;
			border_right_top = Camera.main.ViewportToWorldPoint(new Vector2(1, 1))*100 - border_offset;
			border_right_bottom = Camera.main.ViewportToWorldPoint(new Vector2(1, 0))*100 - border_offset;

			// Any manual panning is dropped when the aspect changes.
			map_rect.anchoredPosition = default_map_position;
		}

		/// <summary>
		/// The first click on a button selects it and moves the finger there; a second click on the
		/// selected button plays it.
		/// </summary>
		public void buttonClick(Button _button) {
			if (standard_levels_visible) {
				if (standard_current_level == _button) {
					playLevel ();
				} else {
					standard_current_level = _button;
				}

				int level_number = int.Parse (_button.name.Replace ("Level_", string.Empty));
				// Levels up to icon_border_level and level 51 get fingers_icon[0]; collection
				// clicks always get index 1.
				bool is_badge_level = level_number <= icon_border_level || level_number == 51;
				finger_sprite.sprite = fingers_icon[is_badge_level? 0 : 1];
			} else {
				if (collect_current_level == _button) {
					playLevel ();
				} else {
					collect_current_level = _button;
				}
				finger_sprite.sprite = fingers_icon[1];
			}
			finger.transform.position = _button.transform.position;
		}

		public void playLevel() {
			Button _selected_level = standard_levels_visible ? standard_current_level : collect_current_level;
			int level_number = int.Parse (_selected_level.name.Replace ("Level_", string.Empty));

			// A non-empty result from showCartoonScene sends the player to that scene instead of
			// the level.
			string part_to_show = CartoonController.showCartoonScene(level_number, true);
			if(part_to_show != string.Empty) {
				CSceneManager.Instance.moveToScene(part_to_show, false);
			}
			else if(level_number > 1000)
			{
				GameController.Current_level_number = level_number;
				CSceneManager.Instance.moveToScene ("IconsScene_" + (level_number%1000).ToString(), false);
			}else if(level_number > 100){
				GameController.Current_level_number = level_number;
				CSceneManager.Instance.moveToScene ("MG_Race_" + (level_number%100).ToString(), false);
			}
			else {
				GameController.Current_level_number = level_number;
				CSceneManager.Instance.moveToScene (_selected_level.gameObject.name, false);
			}
		}

		public void moveToScene(string scene_name) {
			CSoundManager.buttonClick(null);
			CSceneManager.Instance.moveToScene (scene_name, false);
		}

		/// <summary>
		/// Types 0–3 match MapShiftSide. Hovering is ignored while dragging, and any running shift
		/// on the same axis is replaced, so each axis has at most one.
		/// </summary>
		public void mouseOverHoverZone(int type) {
			if(drag_enabled)
				return;
			switch(type) {
			case 0:
				if(horisontal_shift_c != null)
					StopCoroutine(horisontal_shift_c);
				horisontal_shift_c = StartCoroutine(horisontalShift(MapShiftSide.LEFT));
				break;
			case 1:
				if(horisontal_shift_c != null)
					StopCoroutine(horisontal_shift_c);
				horisontal_shift_c = StartCoroutine(horisontalShift(MapShiftSide.RIGHT));
				break;
			case 2:
				if(vertical_shift_c != null)
					StopCoroutine(vertical_shift_c);
				vertical_shift_c = StartCoroutine(verticalShift(MapShiftSide.TOP));
				break;
			case 3:
				if(vertical_shift_c != null)
					StopCoroutine(vertical_shift_c);
				vertical_shift_c = StartCoroutine(verticalShift(MapShiftSide.BOTTOM));
				break;
			}
		}

		/// <summary>
		/// LEFT raises x until the map's left edge reaches the left border; RIGHT lowers x until x
		/// plus the width reaches the right border. Each stops on its own at the border or through
		/// mouseExitHoverZone.
		/// </summary>
		IEnumerator horisontalShift(MapShiftSide side) {
			if(side == MapShiftSide.LEFT) {
				while (map_rect.anchoredPosition.x < border_left_top.x) {
					map_rect.anchoredPosition = new Vector2(map_rect.anchoredPosition.x + shift_speed*Time.deltaTime, map_rect.anchoredPosition.y);
					yield return new WaitForEndOfFrame();
				}
			}else {
				while (map_rect.anchoredPosition.x + map_rect.rect.width > border_right_top.x) {
					map_rect.anchoredPosition = new Vector2(map_rect.anchoredPosition.x - shift_speed*Time.deltaTime, map_rect.anchoredPosition.y);
					yield return new WaitForEndOfFrame();
				}
			}
		}

		/// <summary>
		/// TOP lowers y until it reaches the top border; BOTTOM raises y until y minus the height
		/// reaches the bottom border.
		/// </summary>
		IEnumerator verticalShift(MapShiftSide side) {
			if(side == MapShiftSide.TOP) {
				while (map_rect.anchoredPosition.y > border_left_top.y) {
					map_rect.anchoredPosition = new Vector2(map_rect.anchoredPosition.x, map_rect.anchoredPosition.y - shift_speed*Time.deltaTime);
					yield return new WaitForEndOfFrame();
				}
			}else {
				while (map_rect.anchoredPosition.y - map_rect.rect.height < border_right_bottom.y) {
					map_rect.anchoredPosition = new Vector2(map_rect.anchoredPosition.x, map_rect.anchoredPosition.y + shift_speed*Time.deltaTime);
					yield return new WaitForEndOfFrame();
				}
			}
		}

		public void mouseExitHoverZone(int type) {
			switch(type) {
			case 0:
			case 1:
				if(horisontal_shift_c != null)
					StopCoroutine(horisontal_shift_c);
				break;
			case 2:
			case 3:
				if(vertical_shift_c != null)
					StopCoroutine(vertical_shift_c);
				break;
			}
		}

		public void showBubble(Button _button) {
			// The switch button's bubble names the set that is not currently shown.
			if(_button.name == "SwitchButton") {
				string switch_text = standard_levels_visible ? TextReplaceController.getTextByKey("CollectionLevels") : TextReplaceController.getTextByKey("NormalLevels");
				map_bubble.show(switch_text, _button);
			} else {
				int level_number = int.Parse (_button.name.Replace ("Level_", string.Empty));
                int puzzle_property = CProfileManager.getProperty("puzzle_part" + level_number);
				// Levels outside puzzle_levels get NONE; for the others, a puzzle_part property of
				// 0 means HIDDEN and any other value FOUND.
				PuzzleStatus puzzle_status = puzzle_levels.Contains(level_number) ? (puzzle_property == 0? PuzzleStatus.HIDDEN : PuzzleStatus.FOUND) : PuzzleStatus.NONE;
				map_bubble.show(level_number, _button, puzzle_status);
			}
		}

		public void hideBubble() {
			map_bubble.hide();
		}

		/// <summary>
		/// Repeated presses are ignored while a drag is running. pointerUp ends it.
		/// </summary>
		public void pointerDown() {
			if(drag_enabled)
				return;
			drag_enabled = true;
			start_mouse_position = Input.mousePosition;
            start_map_position = map_rect.anchoredPosition;
        }

		public void drag() {
			if(drag_enabled) {
				// drag
				Vector2 _point = start_map_position + ((Camera.main.ScreenToViewportPoint(Input.mousePosition - start_mouse_position)*1000));

				// Keeps the left edge from moving past the left border and the right edge, x plus
				// width, from leaving the right border. Only one side is checked, and left is
				// tested first.
				if(_point.x > border_left_top.x) {
					_point.x = border_left_top.x;
				} else if(_point.x + map_rect.rect.width < border_right_top.x) {
					_point.x = border_right_top.x - map_rect.rect.width;
				}

				if(_point.y < border_left_top.y) {
					_point.y = border_left_top.y;
				} else if(_point.y - map_rect.rect.height > border_right_bottom.y) {
					_point.y = border_right_bottom.y + map_rect.rect.height;
                }

                map_rect.anchoredPosition = _point;

                start_map_position = map_rect.anchoredPosition;
				start_mouse_position = Input.mousePosition;
			}
		}

		public void pointerUp() {
			drag_enabled = false;
		}
	}

}
