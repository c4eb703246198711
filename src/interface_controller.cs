/*
 * Runs the game's menus and in-game HUD from one MonoBehaviour reached through the static
 * Instance. Button presses arrive by object name in buttons_check. A press is accepted only if the
 * currentInterf state string matches the screen that owns the button and the inProcess lock is
 * clear. Each accepted press sets inProcess, then schedules a transition method with Invoke; that
 * method swaps screens and later schedules interfaceReady, which releases the lock. Screens are
 * shown or hidden by toggleVisibility, which depends on the original parents that Start records in
 * a UIhider on every object under canvasObj. The class also drives the score, progress bars,
 * achievements, the tutorial steps and the crossfade to boss music.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Soomla.Store.Example;

// центральные функции, объекты интерфейса и управление им находятся здесь
public class interface_controller : MonoBehaviour
{
			//указатель на себя
			public static interface_controller Instance;
			//управление кнопками - блокировка реакции во время перехода от одного окна к другому
			public bool inProcess = false;
			
			// индикаторы прогресса
			public GameObject progress_fill;						// игры
			/// <summary>
			/// Scaled vertically by setBossProgressBar in proportion to the current boss progress.
			/// </summary>
			public GameObject boss_progress_fill;					// босса
			
			/// <summary>
			/// Turned on when vehicle selection opens and off on every return to the main menu,
			/// together with boss_progress.
			/// </summary>
			public GameObject xtra_progress;						// терминатор
			public GameObject xtra_progress_blink;
			public GameObject boss_progress;		
			public GameObject boss_progress_blink;
	
			
			// текстовые поля, Пока, score & highscore
			public GameObject score;
			/// <summary>
			/// Hidden during screen transitions; turned back on by setAllButtonsStill and by
			/// showScore.
			/// </summary>
			public GameObject hi_score;				
			
			/// <summary>
			/// Its Animator is cached in Start, and showMessage plays the show_message state on it.
			/// </summary>
			public GameObject ingame_message;						// здесь показывается "умение" и награды в очках		
			/// <summary>
			/// showMessage writes the message here, and updateLocalization skips this object by
			/// name so the message is not replaced.
			/// </summary>
			public GameObject ingame_message_text;					// и здесь тоже
			
			/// <summary>
			/// Deactivated whenever the main menu or the mission statistics screen is entered.
			/// </summary>
			public GameObject pauseButton;							// кнопка Пауза
			public GameObject pauseDark;							// Притемнение экрана во время паузы
			
			// сменный курсор опций
			public GameObject optionsCursor;
			
			// розыгрыш видеорекламы за доллары
			public bool onAds = false;
			/// <summary>
			/// Tank number captured when the ad dialog is confirmed; unlockFromAds later grants
			/// lives to this tank, not to whatever currentVehicle holds at that moment.
			/// </summary>
			public int adsVehicleNum = 1;
			
			// анимированная прокрутка танков в окне их выбора
			public GameObject rollingVehicles;
			
			// анимированное появление сообщений
			public Animator ingame_message_animator;
			
			// так поделили
			public GameObject interfMM;
			
			// сюда надо отключающиеся во время просмотра статистики объекты переносить
			public GameObject disabledObj;
			
			// здесь, условно, хранятся все меню
			public GameObject canvasObj;
						
			// текущее состояние
			public string currentInterf = string.Empty;
			
			// выбор языка
			public int language = 0;
			
			// если тут указан номер танка - значит, он его выбрал
			public int currentVehicle = 1;

			// кол-во жизней у каждого танка
			public int[] lives = new int[4];
						
			// звук выключен...
			public bool soundOn = true;
			
			// музон выключен...
			public bool musicOn = true;
			
			// ачики получены?
			public bool driverAch_good = false;
			/// <summary>
			/// Like driverAch_good, set once by updateScore and never reset in this class, so each
			/// driver achievement fires at most once per session of this object.
			/// </summary>
			public bool driverAch_great = false;
			public bool driverAch_master = false;
			
			// gpgs подключен?
			public bool gpgsOn = false;
			
			// очередь на сообщение?
			private bool message_active = false;
			
			// руководство
			public GameObject tutorialObject;
			/// <summary>
			/// Shared by the tutorial and by checkInternet, so at most one such hint exists at a
			/// time; showAchievements, showRatings and connectGPGS destroy it.
			/// </summary>
			public GameObject turorialText;

			//жизни в выборе танков
			public GameObject[] lives_eq = new GameObject[4];
			/// <summary>
			/// Indexed by tank number 1 to 3 like lives; Start fills only those slots and leaves
			/// index 0 null, and updateLives never reads it.
			/// </summary>
			public GameObject[] lives_inf = new GameObject[4];
			public GameObject[] lives_txt = new GameObject[4];

			//цифры в миссионной статистике
			public GameObject[] statistics_numbers = new GameObject[5];
			
			//звуки
			public AudioSource damagedTank;
			/// <summary>
			/// Played by achievement only while soundOn is true.
			/// </summary>
			public AudioSource achievementSound;
			public AudioSource specialReady;
			
			/// <summary>
			/// buttons_check picks which of these three sounds plays from the pressed button's
			/// name.
			/// </summary>
			public AudioSource buttonPress;
			public AudioSource buttonPress_02;
			public AudioSource buttonPressStart;
			
			public AudioSource pauseSound;
			
			public AudioSource missionOver;
			public AudioSource missionCompleted;
			
			/// <summary>
			/// Plays on the main menu at volume 0.25 after returning from vehicle selection;
			/// ChangeMusic fades it in while it fades musicIngame out.
			/// </summary>
			public AudioSource musicBoss;
			public AudioSource musicIngame;
			
			/// <summary>
			/// Caches HUD objects by name, fills the per-tank lives widgets, publishes Instance and
			/// records parents for toggleVisibility. Instance is null until this runs, so other
			/// scripts must not use it earlier.
			/// </summary>
			void Start ()
			{
				score = GameObject.Find ("score");
				hi_score = GameObject.Find ("hi_score");
				
				ingame_message = GameObject.Find("ingame_message");
				ingame_message_text = GameObject.Find("ingame_message_text");
				
				pauseButton = GameObject.Find("pause_button");
				pauseDark = GameObject.Find("pause_dark");
					
				optionsCursor = GameObject.Find("o_cursor");
				
				rollingVehicles = GameObject.Find ("rollingVehicles");	
				
				// Requires an object named ingame_message to exist when Start runs, or this line
				// throws.
				ingame_message_animator = ingame_message.GetComponent<Animator>();
				
				// подготовка локализованных объектов
				for (int i = 1; i < 4; i++)
				{
					// Names are built from the tank number; for example, i = 2 finds
					// txt_vehicle_live_number_2, equals_2 and infinite_lives_2.
					lives_txt[ i ] = GameObject.Find("txt_vehicle_live_number_" + i);
					lives_eq[ i ] = GameObject.Find("equals_" + i);
					lives_inf[ i ] = GameObject.Find("infinite_lives_" + i);
				}
				
			
				// указатель на себя
				Instance = this;
				
				// запоминаем исходных родителей всех объектов интерфейса
				Transform[] allChildren = canvasObj.GetComponentsInChildren<Transform>();
				// GetComponentsInChildren also returns canvasObj's own Transform, so canvasObj
				// gets a UIhider too. Every screen passed to toggleVisibility must sit under
				// canvasObj at this point, or it has no UIhider to read its parent from.
				foreach (Transform child in allChildren) 
				{
					// The component is added by name and then fetched by type, so that par can be
					// set to the parent the object had at startup.
					child.gameObject.AddComponent("UIhider");
					UIhider hider = child.gameObject.GetComponent<UIhider>();
					hider.par = child.parent;
				}
				
			}
			
			/////////////////////////////////////
			////////// кнопки интерфейса ////////
			/////////////////////////////////////
			void Awake ()
			{
			}

			/// <summary>
			/// Handles every UI button by its object name. Each branch compares the name
			/// independently, and because the names differ, at most one action branch runs. Most
			/// branches first check currentInterf and return silently when the wrong screen is
			/// active.
			/// </summary>
			public void buttons_check (string button_name)
			{
					// пауза - работает всегда!
					if (button_name == "pause_button")
					{
							// The three pause-related names are handled before the inProcess
							// check, so they still work while a transition is locked, for example
							// during play.
							game_init.setPause();
					}
					
					if (button_name == "tch_resumeGame")
					{
							game_init.setPause();
					}
					
					if (button_name == "tch_exitGame")
					{
							game_init.setPause();
							tank.Instance.objectExplosion();
					}
					
					// любые другие кнопки во время обработки прошлых - нафиг
					if (inProcess == true)
					{
							// Any other press is dropped, not queued, while a transition holds the
							// lock.
							return;
					}
								
					// если ее можно нажать - то прищелкнем
					GameObject button_gameobject = GameObject.Find (button_name);
					
					// The button is looked up again by name, so the object must carry exactly that
					// name.
					Animator button_am = button_gameobject.GetComponent<Animator> ();
	
					if (button_am != null) // если у кнопки есть аниматор - ей можно реагировать и анимировать нажатие
					{
							button_am.SetBool ("pressed", true);
							// One second later setAllButtonsStill clears the pressed flag on all
							// four menu screens, releasing the press animation.
							Invoke ("setAllButtonsStill", 1);
					}
					// еще звучит
					if (Instance.soundOn == true)
					{
							// Each sound group is wrapped in try with an empty catch, so an
							// exception from Play cannot stop the navigation logic below.
							if (button_name == "tch_startgame" || button_name == "tch_options")
							{
									try
									{
									buttonPressStart.Play ();
									}
									catch
									{
										
									}
							}
							
							if (
								button_name == "sv_arrow_left" ||
								button_name == "sv_arrow_right" ||
								button_name == "tch_sound" ||
								button_name == "tch_music" ||
								button_name == "tch_GPGS" ||
								button_name == "tch_language"
								)
							{
									try
									{
									buttonPress_02.Play ();
									}
									catch
									{
										
									}
							}

							if (
								button_name == "sv_close" || 
								button_name == "options_icon" || 
								button_name == "options_close" || 
								button_name == "sv_play_button" ||
								button_name == "ms_ok_button" ||
								button_name == "vehicle_unlock_2" ||
								button_name == "vehicle_unlock_3" ||
								button_name == "dialog_ok_button" ||
								button_name == "dialog_close" ||
								button_name == "gpgs_achievements" ||
								button_name == "gpgs_ratings"
							)
							{
									try
									{
									buttonPress.Play ();
									}
									catch
									{
										
									}
							}
					}
					
					// переход к выбору танка
					if (button_name == "tch_startgame")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "main_menu")
							{
									return;
							}						
							// Menu music stops as soon as vehicle selection is chosen; start_game
							// later starts musicIngame.
							musicBoss.Stop();
							
					
							// The lock stays set until interfaceReady runs, which
							// from_MM_to_select_vehicle schedules 0.4 s after it starts.
							inProcess = true;

							GameObject selectionCursor = GameObject.Find ("selection_cursor");
							Animator cursor_anim = selectionCursor.GetComponent<Animator> ();
							// Cursor animator states used in this class are 0 for the main menu, 1
							// for start, 2 for options and 5 after a transition finishes.
							cursor_anim.SetInteger ("state", 1);
							
							// The half-second delay lets the cursor animation play before the
							// screens change.
							Invoke ("from_MM_to_select_vehicle", 0.5f); // запустим
					}
					
					// переход к опциям
					if (button_name == "tch_options")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "main_menu")
							{
									return;
							}
					
							inProcess = true;
							
							GameObject selectionCursor = GameObject.Find ("selection_cursor");
							Animator cursor_anim = selectionCursor.GetComponent<Animator> ();
							cursor_anim.SetInteger ("state", 2);	
							
							Invoke ("from_MM_to_options", 0.5f); // запустим
					}
					
					// переход к опциям по нажатию иконки
					if (button_name == "options_icon")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "main_menu")
							{
									return;
							}
					
							inProcess = true;
							
							// Same transition as tch_options but without moving the selection
							// cursor.
							Invoke ("from_MM_to_options", 0.5f); // запустим
					}
					
					// gpgs - css
					if (button_name == "gpgs_achievements")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "main_menu" && currentInterf != "mission_stats")
							{
									return;
							}
							
							inProcess = true;
							
							// Shows the connection hint only if no tutorial or hint text is
							// already on screen.
							Instance.checkInternet();
							
							// showAchievements later schedules interfaceReady, which releases the
							// lock set just above.
							Invoke ("showAchievements", 0.3f); // запустим
					}
					
					if (button_name == "gpgs_ratings")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "main_menu" && currentInterf != "mission_stats")
							{
									return;
							}
							
							inProcess = true;
							
							Instance.checkInternet();
							
							Invoke ("showRatings", 0.3f); // запустим
					}
				
					
					if (button_name == "sv_close")
					{
							// крестик - только из выбора танка
							if (currentInterf != "select_vehicle")
							{
									return;
							}
							
							inProcess = true;

							
							Invoke ("from_select_vehicle_to_MM", 0.3f); // запустим
					}
					
					if (button_name == "options_close")
					{
							// только из опций
							if (currentInterf != "options")
							{
									return;
							}
							
							// Saving happens before the transition, while the toggled options are
							// still in this object's fields.
							game_init.saveData();
							
							inProcess = true;
							
							Invoke ("from_options_to_MM", 0.3f); // запустим
					}
					
					if (button_name == "sv_play_button")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "select_vehicle")
							{
									return;
							}

							inProcess = true;

							// Zero lives opens the ad dialog instead of the game; -1 means
							// unlimited (see updateLives) and goes on like any positive count. The
							// dialog transition schedules interfaceReady to release the lock.
							if (lives[ currentVehicle ] == 0)
							{
								from_selectVehicle_to_dialog();
								
								return;
							}
					
							// start_game checks for zero lives again when it runs 0.3 s later.
							Invoke ("start_game", 0.3f); // запустим
					}
					
					// опции
					if (button_name == "tch_sound")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "options")
							{
									return;
							}
							// The options cursor jumps to the row of the pressed option: y 237 for
							// sound, 110 for music, -14 for GPGS and -134 for language.
							optionsCursor.transform.position = new Vector3(-260, 237, -0.5f);
							
							// The value is only flipped here; updateOptions rewrites the on/off
							// labels to match.
							soundOn = !soundOn;
							
							updateOptions();
					}

					if (button_name == "tch_music")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "options")
							{
									return;
							}
							
							optionsCursor.transform.position = new Vector3(-260, 110, -0.5f);
							
							musicOn = !musicOn;
							
							updateOptions();
					}
					
					if (button_name == "tch_GPGS")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "options")
							{
									return;
							}
							
							optionsCursor.transform.position = new Vector3(-260, -14, -0.5f);
							
							// The connection hint appears only when connecting, not when signing
							// out.
							if (!gpgsOn)
							{
								checkInternet();
							}
							
							// connectGPGS authenticates when gpgsOn is false and signs out
							// otherwise.
							Invoke ("connectGPGS", 0.05f); // включим gpgs
					}
					
					if (button_name == "tch_language")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "options")
							{
									return;
							}
							
							optionsCursor.transform.position = new Vector3(-260, -134, -0.5f);
							
							// language cycles 0, 1, 0; for example, 1 plus 1 gives 2, which wraps
							// to 0 and selects EN.
							language ++;
							
							if (language > 1)
							{
									language = 0;
							}
							
							if (language == 0)
							{
									text_base.currentLang = "EN";
							}
							if (language == 1)
							{
									text_base.currentLang = "RU";
							}
							
							// Only the language label changes now; the other texts are relocalized
							// when hide_options calls updateLocalization on leaving the screen.
							GameObject.Find ("txt_language").GetComponent<UnityEngine.UI.Text> ().text = text_base.Instance.getTextByID ("currentLanguage");
					}
					
					// статистика
					if (button_name == "ms_ok_button")
					{
							// крестик - можно из статистики
							if (currentInterf != "mission_stats")
							{
									return;
							}
							
							inProcess = true;
							// Clearing Init on the OK button starts its exit animation before the
							// screen switches.
							GameObject bt_ms_ok = GameObject.Find ("ms_ok_button");
							Animator ms_ok_anim = bt_ms_ok.GetComponent<Animator> ();
							ms_ok_anim.SetBool("Init",false);
							
							Invoke ("from_mission_statistics_to_MM", 0.3f); // запустим
					}

					// выбор танка - влево
					if (button_name == "sv_arrow_left")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "select_vehicle")
							{
									return;
							}
							
							// selectVehicle clamps the result to tanks 1 to 3, so pressing left on
							// tank 1 leaves it at 1.
							selectVehicle (-1);
					}
					
					// выбор танка - вправо
					if (button_name == "sv_arrow_right")
					{
							// нельзя запустить начало в любом другом состоянии
							if (currentInterf != "select_vehicle")
							{
									return;
							}
							selectVehicle (1);
					}

					// выбор танка - 2
					if (button_name == "vehicle_unlock_2")
					{
							// Purchase requests pass only the general inProcess check; they are
							// not limited to one screen.
							tryToUnlock(2);
					}

					// выбор танка - 3
					if (button_name == "vehicle_unlock_3")
					{
						tryToUnlock (3);
					}

					// ДААААА - РЕКЛАМА ~! следует ассинхронное обращение к unityADs
					if (button_name == "dialog_ok_button")
					{
						// Returning to selection is scheduled first; the tank number and the onAds
						// flag are stored before the ad call, so unlockFromAds knows which tank to
						// refill.
						inProcess = true;
						Invoke ("from_dialog_to_selectVehicle", 0.5f);
						adsVehicleNum = currentVehicle;
						onAds = true;
						UnityAdsHelper.ShowAd("rewardedVideo");

					}

					// НЕТ - РЕКЛАМЫ
					if (button_name == "dialog_close")
					{
						inProcess = true;
						Invoke ("from_dialog_to_selectVehicle", 0.5f);
					}
			}

			// танк куплен
			public void tryToUnlock(int num)
			{
				// Only tanks 2 and 3 have purchase calls; any other number does nothing.
				if(num == 2)
				{
					Soomla.Store.Example.billing.Instance.buyTank02();
				}

				if(num == 3)
				{
					Soomla.Store.Example.billing.Instance.buyTank03();
				}
			}


			// просмотр рекламы
			public void unlockFromAds()
			{
				// A watched ad sets the stored tank's lives to 5.
				unlock (adsVehicleNum, 5);
			}

			// сброс жизней
			public void unlock(int num, int amount)
			{
				// The count is overwritten rather than added to; for example, a tank with 2 lives
				// unlocked with 5 ends with 5. The new value is then shown and saved.
				lives[ num ] = amount;
				updateLives();
				game_init.saveData();
			}

			// показ таблицы достижений
			public void showAchievements()
			{
				// Resets only the main menu buttons, then releases the lock 0.4 s later through
				// interfaceReady; authentication runs first when gpgsOn is false, and any hint
				// text is removed before the board opens.
				setScreenButtonsStill("main_menu");
				
				// отжимание кнопок
				Invoke ("interfaceReady", 0.4f);
				
				// если не подключены - подключимся
				if (!gpgsOn)
				{
						social.Instance.auth ();
				}
				
				if (turorialText != null)
				{
						Destroy (turorialText);
				}
				
				// показ достижений
				social.Instance.showAchievements();
			}

			// показ рейтингов
			public void showRatings()
			{
				// Same sequence as showAchievements, but it opens the leaderboards.
				setScreenButtonsStill("main_menu");
				
				// отжимание кнопок
				Invoke ("interfaceReady", 0.4f);
				
				// если не подключены - подключимся
				if (!gpgsOn)
				{
						social.Instance.auth ();
				}
				
				if (turorialText != null)
				{
						Destroy (turorialText);
				}
				
				// показ рейтингов
				social.Instance.showRatings();
			}

			// включение gpgs
			public void connectGPGS()
			{
					// On authentication the options label is not refreshed here; on sign-out
					// updateOptions runs at once.
					if (!gpgsOn)
					{
							social.Instance.auth ();
							
							if (turorialText != null)
							{
									Destroy (turorialText);
							}
					}
					else
					{
							social.Instance.signOut();
							
							updateOptions();
					}	
			}
			
			// выбор нужного танка
			public void selectVehicle (int diff)
			{
					// Moves the selection by diff and clamps it to 1 to 3; for example, tank 3
					// with diff +1 gives 4, which is clamped back to 3. The carousel animator then
					// receives the number, and updateTank rebuilds the preview tank.
					score.SetActive (false);
					currentVehicle += diff;

					if (currentVehicle < 1)
					{
							currentVehicle = 1;
					}
					
					if (currentVehicle > 3)
					{
							currentVehicle = 3;
					}
					
					
					Animator am = rollingVehicles.GetComponent<Animator>();
					am.SetInteger("vehicleType", currentVehicle);
					
					updateTank ();
			}
			
			////////////////////////////
			////// Главное меню ////////
			////////////////////////////
			
			public void init_MM ()
			{						
					// Enters the main menu from any state: it sets currentInterf first so
					// buttons_check gates correctly, locks input, hides all four screens and then
					// reshows main_menu with its entry animations. It puts the tank back into
					// showcase mode, hides the HUD bars and releases the lock after one second.
					currentInterf = "main_menu"; // для обработки кнопок

					updateLives ();
				
					pauseButton.SetActive(false);
					Instance.pauseDark.SetActive (false);
				
					inProcess = true;
					
					// Hiding everything first matters because the next calls bring back only
					// main_menu.
					hideAllScreens();
					
					set_interface_tank_parameters ();

					init_or_deinit_screen ("main_menu", true);
					toggleVisibility ("mission_stats", false);
					toggleVisibility ("main_screen", true);

					
					score.SetActive (false);
					setSpecialProgressBar();
					xtra_progress.SetActive (false);
					boss_progress.SetActive(false);
					
					GameObject selectionCursor = GameObject.Find ("selection_cursor");

					Animator cursor_anim = selectionCursor.GetComponent<Animator> ();
					cursor_anim.SetInteger ("state", 0);

					updateTank ();
					
					if (musicOn)
					{
						musicBoss.Play();
					}
										
					Invoke ("interfaceReady", 1);
					
					updateLocalization();

			}
			
			// основа для нового танка
			private void set_interface_tank_parameters ()
			{
				// With gameIsStarted false, updateScore, showMessage and achievement return early,
				// so the showcase tank cannot earn points.
				game_init.gameIsStarted = false;
				tank.Instance.transform.position 	= serviceFunctions.getAbsoluteCoordinates (0.7f, -0.3f, -0.2f);

				tank.Instance.hp = 10000000;
			}
			
			/// <summary>
			/// Moves from the main menu to tank selection: main_menu animates out and is hidden
			/// after one second, the lock is released at 0.4 s and a GPGS auth check runs at 0.5 s.
			/// On the first run the connection hint is shown.
			/// </summary>
			private void from_MM_to_select_vehicle ()
			{
					currentInterf = "select_vehicle"; // для обработки кнопок
					updateLives ();
				
					xtra_progress.SetActive (true);
					boss_progress.SetActive(true);
					// hi_score is hidden here, but interfaceReady turns it back on through
					// setAllButtonsStill.
					hi_score.SetActive (false);

					init_or_deinit_screen ("main_menu", false);
					init_or_deinit_screen ("select_vehicle", true);
					Invoke ("hide_MM", 1);
					
					Invoke ("interfaceReady", 0.4f);
				
					Invoke("GPGS_check", 0.5f);
				
					GameObject root_object = GameObject.Find ("root");
				
					game_init ingame_controller = root_object.GetComponent<game_init> ();
				
					if (!ingame_controller.notFirstRun)
					{
						Instance.checkInternet();
					}
			}
			
			/// <summary>
			/// Delegates the sign-in check to the game_init component on the object named root.
			/// </summary>
			private void GPGS_check (	)
			{
					GameObject root_object = GameObject.Find ("root");
				
					game_init ingame_controller = root_object.GetComponent<game_init> ();
					ingame_controller.checkGPGSAuth();
			}
			
			// переход к экрану опций
			private void from_MM_to_options ()
			{
					currentInterf = "options"; // для обработки кнопок
					
					hi_score.SetActive (false);

					init_or_deinit_screen ("main_menu", false);
					init_or_deinit_screen ("options", true);
					Invoke ("hide_MM", 0.5f);
					
					Invoke ("interfaceReady", 0.4f);		
					
					// в стартовой позиции
					optionsCursor.transform.position = new Vector3(-1260, 237, 0f);
					
					updateOptions();
			}
			
			// установка таблички
			public void updateOptions ()
			{
					// при включении звука!
					if (soundOn)
					{							
							GameObject.Find ("txt_soundon").GetComponent<UnityEngine.UI.Text> ().text = text_base.Instance.getTextByID ("txt_soundon"); // табличка
					}
					if (!soundOn)
					{
							GameObject.Find ("txt_soundon").GetComponent<UnityEngine.UI.Text> ().text = text_base.Instance.getTextByID ("txt_soundoff");
					}
					
					// при включении музыки!
					if (musicOn)
					{							
							GameObject.Find ("txt_musicon").GetComponent<UnityEngine.UI.Text> ().text = text_base.Instance.getTextByID ("txt_musicon"); // табличка
					}
					if (!musicOn)
					{
							GameObject.Find ("txt_musicon").GetComponent<UnityEngine.UI.Text> ().text = text_base.Instance.getTextByID ("txt_musicoff");
					}
					
					// при включении gpgs!
					if (gpgsOn)
					{							
							GameObject.Find ("txt_gpgson").GetComponent<UnityEngine.UI.Text> ().text = text_base.Instance.getTextByID ("txt_gpgson"); // табличка
					}
					if (!gpgsOn)
					{
							GameObject.Find ("txt_gpgson").GetComponent<UnityEngine.UI.Text> ().text = text_base.Instance.getTextByID ("txt_gpgsoff");
					}
			}
			
			// переход от окна выбора танка к диалогу
			private void from_selectVehicle_to_dialog ()
			{
				currentInterf = "dialog_window"; // для обработки кнопок
				
				init_or_deinit_screen ("select_vehicle", false);
				init_or_deinit_screen ("dialog_window", true);

				Invoke ("hide_SV", 1);
				Invoke ("interfaceReady", 0.4f);
			}
			
			// возврат обратно - к выбору
			private void from_dialog_to_selectVehicle ()
			{
				currentInterf = "select_vehicle"; // для обработки кнопок
				
				init_or_deinit_screen ("select_vehicle", true);
				init_or_deinit_screen ("dialog_window", false);

				Invoke ("hide_dialog", 0.4f);
				Invoke ("interfaceReady", 0.4f);
			}
			
			// возврат от окна выбора танка обратно в MM
			private void from_select_vehicle_to_MM ()
			{
					currentInterf = "main_menu";
					
					xtra_progress.SetActive (false);
					boss_progress.SetActive(false);
					hi_score.SetActive (false);
					
					init_or_deinit_screen ("select_vehicle", false);
					init_or_deinit_screen ("main_menu", true);
					
					toggleVisibility ("mission_stats", false);
					toggleVisibility ("main_screen", true);
										
					GameObject selectionCursor = GameObject.Find ("selection_cursor");
					Animator cursor_anim = selectionCursor.GetComponent<Animator> ();

					Invoke ("hide_SV", 1);
					
					//анимация на входе
					GameObject toInit = GameObject.Find ("logo_16bit");
					toInit.SetActive (false);
					toInit.SetActive (true);
		
					Animator objAnimator = toInit.GetComponent<Animator> ();
					objAnimator.SetBool ("Init", true);
		
					toInit = GameObject.Find ("logo_tank");
					toInit.SetActive (false);
					toInit.SetActive (true);
		
					objAnimator = toInit.GetComponent<Animator> ();
					objAnimator.SetBool ("Init", true);
		
					toInit = GameObject.Find ("option_list");
					toInit.SetActive (false);
					toInit.SetActive (true);
		
					objAnimator = toInit.GetComponent<Animator> ();
					objAnimator.SetBool ("Init", true);
				
					
					toInit = GameObject.Find ("selection_cursor");
					objAnimator = toInit.GetComponent<Animator> ();
					// State 5 is the same cursor state that interfaceReady sets.
					objAnimator.SetInteger ("state", 5);
				
					toInit = GameObject.Find ("options_icon");
					Renderer rend = toInit.GetComponent<Renderer> ();
					// Re-enables the options icon that from_game_to_statistics hides.
					rend.enabled = true;
					
					// музон
					musicBoss.volume = 0.25f;
					
					if (musicOn)
					{
							musicBoss.Play();
					}
					
					Invoke ("interfaceReady", 0.4f);
			}
			
			// возврат от опций обратно в меню
			private void from_options_to_MM ()
			{
					// Leaves options for the main menu and applies the music toggle made there, by
					// playing or stopping musicBoss according to musicOn.
					currentInterf = "main_menu";
					
					optionsCursor.transform.position = new Vector3(-1000, 237, 0f);
					
					hi_score.SetActive (false);
					
					init_or_deinit_screen ("options", false);
					init_or_deinit_screen ("main_menu", true);
					
					toggleVisibility ("mission_stats", false);
					toggleVisibility ("main_screen", true);
										
					GameObject selectionCursor = GameObject.Find ("selection_cursor");
					Animator cursor_anim = selectionCursor.GetComponent<Animator> ();
					cursor_anim.SetInteger ("state", 0);

					// hide_options also relocalizes every text, so a language change takes effect
					// on leaving the screen.
					Invoke ("hide_options", 0.25f);
					Invoke ("interfaceReady", 0.4f);
					
					if (musicOn)
					{
							musicBoss.Play();
					}
					
					if (!musicOn)
					{
							musicBoss.Stop();
					}
			}
			
			// Позволяют запустить анимации после перехода со сцены
			public void repairAfterDisable()
			{
					GameObject selectionCursor = GameObject.Find ("selection_cursor");
					Animator cursor_anim = selectionCursor.GetComponent<Animator> ();
					cursor_anim.StopPlayback();
			}			

			// запуск новой игры
			private void start_game ()
			{
					// Checks lives again because they may have changed during the 0.3 s delay;
					// zero lives releases the lock and aborts. On a normal start the lock is left
					// set, and nothing else in this class clears it until the statistics screen,
					// so during play only the pause, resume and exit buttons respond.
					if (lives[ currentVehicle ] == 0)
					{
							inProcess = false;
						
							return;
					}
				
					init_or_deinit_screen ("select_vehicle", false);
					
					// переход к счету
					score.SetActive (false);
					hi_score.SetActive (false);
					
					game_init.startGame ();
					
					musicIngame.volume = 0.25f;
					
					if (musicOn)
					{
							musicIngame.Play();
					}
					
					// showScore also clears message_active, so in-game messages are accepted from
					// this point on.
					Invoke ("showScore", 0.4f); // запустим
			}
			
			
			//конец игры, переход к статистике миссии
			public void from_game_to_statistics ()
			{
			
					// Shows the end-of-game statistics, which live inside the main_menu screen:
					// main_menu is animated in and its main_screen part is swapped for
					// mission_stats. The counters come from game_init; slot 3 counts achievements,
					// because achievement increments gameStatistics[3].
					currentInterf = "mission_stats"; // для обработки кнопок

					pauseButton.SetActive(false);
					Instance.pauseDark.SetActive(false);
				
					//передаем статистику и очки
					for (int i = 0; i < 4; i++)
					{
						statistics_numbers[ i ].GetComponent<UnityEngine.UI.Text> ().text = game_init.gameStatistics[ i ].ToString();
					}
					
					statistics_numbers[ 4 ].GetComponent<UnityEngine.UI.Text> ().text = game_init.score_int.ToString();
				
					score.SetActive (false);
					hi_score.SetActive (false);
				
					inProcess = true;
					
					init_or_deinit_screen ("main_menu", true);
				
					toggleVisibility ("main_screen", false);
					toggleVisibility ("mission_stats", true);
					
					// анимация заход
					GameObject toInit = GameObject.Find ("ms_back");
					
					toInit.SetActive (false);
					toInit.SetActive (true);
		
					Animator objAnimator = toInit.GetComponent<Animator> ();
					objAnimator.SetBool ("Init", true);
		
					
					toInit = GameObject.Find ("options_icon");
					Renderer rend = toInit.GetComponent<Renderer> ();
					rend.enabled = false;
					
					toInit = GameObject.Find ("ms_ok_button");
					
					toInit.SetActive (false);
					toInit.SetActive (true);
		
					objAnimator = toInit.GetComponent<Animator> ();
					objAnimator.SetBool ("Init", true);
		
					// Forces the button's init state to play at once instead of waiting for the
					// animator to transition.
					objAnimator.Play("init");
					
					
					// отжимание кнопок
					Invoke ("interfaceReady", 0.05f);
				
					// галчка об установке рекорда в миссии
					statistics_numbers[5].GetComponent<CanvasRenderer>().SetAlpha(0);
					
					// поставим ее
					if (game_init.score_int >= game_init.hi_score_int)
					{
							// The record mark shows when the score equals or beats the record;
							// updateScore raises hi_score_int during play, so a new record ends
							// equal. For example, a final score of 12000 leaves both values at
							// 12000 and shows the mark.
							statistics_numbers[5].GetComponent<CanvasRenderer>().SetAlpha(1);
					}
			}
			
			// переход из окна статистики к окну выбора 
			private void from_mission_statistics_to_MM ()
			{
				
					// убиваем ингейм-структуры.
					score.SetActive (false);
				
					game_init.create_Tank ();
					set_interface_tank_parameters();
					
					game_init.mainSpeed = 280;			
				
					GameObject ms_ok_button = GameObject.Find ("ms_ok_button");
				
					Animator b_ms_ok_anim = ms_ok_button.GetComponent<Animator> ();
					b_ms_ok_anim.SetBool ("pressed", false);
					b_ms_ok_anim.Play ("still");
				
				
					Invoke ("from_MM_to_select_vehicle", 0.05f);
				
					score.SetActive (false);
			}
			
			// обновляет танк в окне MM
			private void updateTank ()
			{
					GameObject root_object = GameObject.Find ("root");
					game_init ingame_controller = root_object.GetComponent<game_init> ();

					ingame_controller.selectedTank = currentVehicle - 1;
					
					game_init.create_Tank ();
			}
			
			
			// кнопки: выключить или включить анимацию с табличек
			private void init_or_deinit_screen (string screen_name, bool init)
			{
					// видимость
					if (init == true)
					{
							toggleVisibility (screen_name, init);
					}
					
					// всем экранам
					GameObject screen = GameObject.Find (screen_name);
					
					Component[] animators;					
					animators = screen.GetComponentsInChildren (typeof(Animator));
					Animator currentButtonAnimator;
					
					
					foreach (Component aComponent in animators) 
					{
							// Warnings are turned off because not every animator here has all
							// three parameters.
							currentButtonAnimator = (aComponent as Animator);
							
							// отменим лог ошибок - так как у нас не все кнопки!
							currentButtonAnimator.logWarnings = false;
												
							// анимация на нажатие
							currentButtonAnimator.SetBool ("still", false);
							currentButtonAnimator.SetBool ("pressed", false);
					
							// анимация на выход-вход
							currentButtonAnimator.SetBool ("Init", init);
							
					}
			}


			
			// разблокирование кнопок
			private void interfaceReady ()
			{
					setAllButtonsStill ();
					
					GameObject selectionCursor = GameObject.Find ("selection_cursor");
					Animator cursor_anim = selectionCursor.GetComponent<Animator> ();
					cursor_anim.SetInteger ("state", 5);
					
					// с такого момента к экрану можно обращаться:
					inProcess = false;
			}



			// скрытие экранов
			public void hide_MM ()
			{
					toggleVisibility ("main_menu", false);
				
					optionsCursor.transform.position = new Vector3(-260, 237, 0f);
			}
			
			private void hide_SV ()
			{
					toggleVisibility ("select_vehicle", false);
			}
			
			private void hide_dialog ()
			{
					toggleVisibility ("dialog_window", false);
			}
			
			/// <summary>
			/// Relocalizes before hiding, so texts change to the language picked in options.
			/// </summary>
			private void hide_options ()
			{							
					updateLocalization ();
				
					toggleVisibility ("options", false);
			}
			
			/// <summary>
			/// Covers the four navigable screens only; main_screen and mission_stats are switched
			/// separately by name.
			/// </summary>
			public void hideAllScreens()
			{
				toggleVisibility ("main_menu", false);
				toggleVisibility ("select_vehicle", false);
				toggleVisibility ("dialog_window", false);
				toggleVisibility ("options", false);
			}
			
			/// <summary>
			/// Switches every Renderer under the screen, then reparents it: off moves it under
			/// disabledObj, on moves it back to the parent recorded by Start. Reparenting is what
			/// takes UI elements off and on screen, since Canvas graphics draw through
			/// CanvasRenderer, which is not a Renderer. The screen must carry a UIhider from Start.
			/// </summary>
			public void toggleVisibility (string screen_name, bool isOn)
			{
					GameObject screen = GameObject.Find (screen_name);
					Component[] rends;
					
					rends = screen.GetComponentsInChildren (typeof(Renderer));
					
					foreach (Renderer rend in rends) 
					{													
							rend.enabled = isOn;
					}

					UIhider hider = screen.GetComponent <UIhider> ();

					if (isOn == false)
					{
						screen.transform.SetParent(disabledObj.transform);
					}
					
					if (isOn == true)
					{
						screen.transform.SetParent(hider.par);
					}
			}
			
			
			// ставит кнопкам вообще все значения в nejatie = false
			public void setAllButtonsStill ()
			{					
					hi_score.SetActive (true);
					
					setScreenButtonsStill ("main_menu");
				
					setScreenButtonsStill ("select_vehicle");
				
					setScreenButtonsStill ("dialog_window");
				
					setScreenButtonsStill ("options");
			}
			
			// второстепенный метод - работает по компонентам экранов в расчете
			private void setScreenButtonsStill (string screen_name)
			{
					//на основной деактивации
					GameObject screen = GameObject.Find (screen_name);
			
					Component[] animators;
					animators = screen.GetComponentsInChildren (typeof(Animator));
					Animator currentButtonAnimator;
			
					foreach (Component aComponent in animators) 
					{
							currentButtonAnimator = (aComponent as Animator);
							
							// отменим лог ошибок - так как у нас не все кнопки!
							currentButtonAnimator.logWarnings = false;
							
							// анимация на нажатие
							currentButtonAnimator.SetBool ("pressed", false);
							currentButtonAnimator.SetBool ("still", true);
					}
			}
			
			//////////////////////////////////////////
			//////////// In-Game methods /////////////
			//////////////////////////////////////////
			
			// обновление прогрессбара спецумения.
			public void setSpecialProgressBar ()
			{
					// высота
					float oneUnit = 24.5f / tank.Instance.specialMax;
					
					Vector3 targetScale = progress_fill.transform.localScale;
							
					targetScale.y = tank.special * oneUnit;
						
					if (targetScale.y > 24.5f)
					{
							targetScale.y = 24.5f;
					}
						
					//присваивание
					progress_fill.transform.localScale = targetScale;
			}
			
			// полоска танка с боссом
			public void setBossProgressBar ()
			{
					GameObject root_object = GameObject.Find ("root");
					game_init root_source = root_object.GetComponent<game_init> ();
			
					// высота
					float oneUnit = 42.6f / root_source.maxBossProgress[game_init.currentLevel];

					Vector3 targetScale = boss_progress_fill.transform.localScale;
					
					targetScale.y = root_source.currentBossProgress * oneUnit;

					boss_progress_fill.transform.localScale = targetScale;
			}
			
			// индикация счета
			private void showScore ()
			{
					message_active = false;
					hi_score.SetActive (true);
					score.SetActive (true);
			}
			
			// обновить индикацию счета
			public void updateScore ()
			{
					hi_score.GetComponent <UnityEngine.UI.Text > ().text = game_init.hi_score_int.ToString();
					score.GetComponent <UnityEngine.UI.Text > ().text = game_init.score_int.ToString();
				
					// записать HI_SCORE, если рекорд побит +
					// индикация каждого нужного достижения - если рекорд побит!
					// если рекорды побиты
					if (game_init.gameIsStarted == false)
					{
							return;
					}
					
					
					if (game_init.score_int > game_init.hi_score_int)
					{
							if (driverAch_good == false && game_init.score_int > 10000)
							{
									// The flag is set before achievement is called, because
									// achievement adds points and calls updateScore again. The set
									// flag stops the nested call from awarding the same
									// achievement twice, while a bonus that crosses the next
									// threshold can still award the next one.
									driverAch_good = true;
									achievement ("ach_driver_good");
							}
					
							if (driverAch_great == false && game_init.score_int > 25000)
							{
									driverAch_great = true;
									achievement ("ach_driver_great");
							}
											
							if (driverAch_master == false && game_init.score_int > 50000)
							{
									driverAch_master = true;
									achievement ("ach_driver_master");
							}
					
					
							// установка нового рекорда
							game_init.hi_score_int = game_init.score_int;
					}
			
					score.GetComponent <UnityEngine.UI.Text > ().text = game_init.score_int.ToString();
					hi_score.GetComponent <UnityEngine.UI.Text > ().text = game_init.hi_score_int.ToString();

			}	

			// для podbrosov - отображение сообщения и начисление бонусов
			// khz - иногда это достижения
			public void showMessage (string message, bool system = false)
			{
					if (game_init.gameIsStarted == false && system == false)
					{
							return;
					}
					
					
					if (message_active == true)
					{
							return;
					}
					
					// очередь нажатий
					message_active = true;
					
					CancelInvoke ("showScore");
					hi_score.SetActive (false);
					score.SetActive (false);
					
					
					
					ingame_message_text.GetComponent <UnityEngine.UI.Text > ().text = message;
					
					ingame_message_animator.Play ("show_message");
					Invoke ("showScore", 1.5f);
			}
			
			// текст конца миссии
			public void setMissionOverText ()
			{					
					GameObject textObj = GameObject.Find ("txt_ms_mission_stats");

					textObj.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("txt_ms_mission_stats");
				
					
					textObj = GameObject.Find ("txt_ms_scoressaved");
					textObj.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("txt_ms_scoressaved_empty");
			}
		
		
			// текст конца миссии
			public void setMissionCompleted ()
			{					
					GameObject textObj = GameObject.Find ("txt_ms_mission_stats");
                
					textObj.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("txt_ms_mission_stats_completed");
				
					
					textObj = GameObject.Find ("txt_ms_scoressaved");
					textObj.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("txt_ms_scoressaved");
			}
			
			// достижения
			public void achievement (string achievement_id)
			{
					if (game_init.gameIsStarted == false)
					{
							return;
					}
					
					// звук достижения
					if (Instance.soundOn == true)
					{
							try
							{
							achievementSound.Play ();
							}
							catch
							{
								
							}
					}
			
					social.Instance.unlockAchiement (achievement_id);

					
					// передаем достижение в статистику
					game_init.gameStatistics[3] ++;
					
					// очки за него
					game_init.score_int += score_base.Instance.getScoreByID (achievement_id);
					
					// индикация
					updateScore ();

					showMessage (text_base.Instance.getTextByID (
							achievement_id) + " +" + score_base.Instance.getScoreByID (achievement_id), false);
				
			}

			// показ жизней в экране выбора танка
			public void updateLives()
			{
				
				for (int i = 1; i < 4; i++)
				{
						lives_txt[i].GetComponent <UnityEngine.UI.Text >().text = lives[i].ToString();
						lives_eq[ i ].SetActive(true);
						
						lives_inf[ i ].SetActive(false);
						
						//если у нас бесконечность - покажем ее
					
						if (lives[i] == -1)
						{
							lives_eq[ i ].SetActive(false);
							lives_inf[ i ].SetActive(true);
						}
				}
			}
			
			// локализация всех объектов сцены
			public void updateLocalization()
			{
					// включение языка
					if (language == 0)
					{
							text_base.currentLang = "EN";		
					}
					if (language == 1)
					{
							text_base.currentLang = "RU";
					}
				
					
					GameObject[] all_objects = (GameObject[]) FindObjectsOfType (typeof(GameObject));
					
					foreach(GameObject a in all_objects)
					{
							if (a.GetComponent ("Text") != null && a.name != "hi_score" && a.name != "score" && a.name != "boss_text" && a.name != "ingame_message_text")
							{
									a.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID (a.name);
							}
					}
			}
			
			// запуск обучения
			public void startTutorial(int step)
			{
					
					if (step == 0)
					{
							// пояснение первого управления
							// вместе с кнопкой
							tutorialObject = Instantiate(PrefabManager.Instance.tutorialRight, new Vector3 (170 , 0, -0.5f), PrefabManager.Instance.tutorialRight.transform.rotation) as GameObject;
							
							// The text is parented to the canvas so it draws with the UI, while
							// the arrow in tutorialObject stays unparented.
							turorialText = Instantiate(PrefabManager.Instance.tutorialText, new Vector3 (0 , -300, 0f), PrefabManager.Instance.tutorialText.transform.rotation) as GameObject;
							
							turorialText.transform.SetParent(canvasObj.transform);

							turorialText.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("tutorial_step_01");
							
							game_init.tutorialStep ++;
					
							return;
					}
					
					if (step == 1)
					{
							//аналогично, но с противоположной стороны
							tutorialObject.transform.localScale = new Vector3 (-1,1,1);
							// The negative x scale mirrors the same arrow to point from the left
							// side at x -170.
							tutorialObject.transform.position = new Vector3 (-170, 0, -0.5f);
							turorialText.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("tutorial_step_02");
							
							game_init.tutorialStep ++;
							
							return;
					}
					
					if (step == 2)
					{
							// прицел
							Destroy (tutorialObject);
							// The aim marker reuses the rotation of the tutorialRight prefab, as
							// do the wall and the second marker below.
							tutorialObject = Instantiate(PrefabManager.Instance.tutorialAim, new Vector3 (0 , 0, -0.5f), PrefabManager.Instance.tutorialRight.transform.rotation) as GameObject;
						
							turorialText.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("tutorial_step_03");
							
							game_init.tutorialStep ++;
							
							return;
					}
					
					if (step == 4)
					{
							// возвращаем слева появление гостей
							enemyCreation.Instance.leftBlocked = true;
					
							// стена, заслоняющая цель
							Instantiate(PrefabManager.Instance.wall, new Vector3 (0 , 0, -0.4f), PrefabManager.Instance.tutorialRight.transform.rotation);
							
							// прячем прицел
							Destroy (tutorialObject);
					
							// указываем за стену
							tutorialObject = Instantiate(PrefabManager.Instance.tutorialAim, new Vector3 (160 , 0, -0.5f), PrefabManager.Instance.tutorialRight.transform.rotation) as GameObject;

							turorialText.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("tutorial_step_04");
							
							game_init.tutorialStep ++;
							
							// A timeScale of 0 freezes gameplay and also halts Invoke timers until
							// step 5 sets it back to 1.
							Time.timeScale = 0;
							
							return;
					}
					
					if (step == 5)
					{
							// убираем заслонку и замораживаем время - 3 2 1 GO!
							enemyCreation.Instance.leftBlocked = false;
							Time.timeScale = 1f;
							
							// прячем прицел
							Destroy (tutorialObject);
					
							turorialText.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("tutorial_step_05");
							turorialText.GetComponent <Animator> ().SetBool ("blink", true);
							
							// Two seconds later tutorialSetGo runs step 6, and step 6 schedules
							// step 7 one second after that.
							Invoke ("tutorialSetGo", 2);
							
							game_init.tutorialStep ++;
							
							return;
					}
					
					if (step == 6)
					{
							// заключительная фраза. ол гоу.
							turorialText.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("tutorial_step_06");
							
							turorialText.GetComponent <Animator> ().SetBool ("blink", true);
							
							Invoke ("tutorialSetGo", 1);
						
							game_init.tutorialStep ++;
						
							return;
					}
					
					if (step == 7)
					{
							Destroy(turorialText);
							// The final step removes the text, marks the tutorial completed and
							// saves.
							game_init.tutorialCompleted = true;
							game_init.saveData();
							
							return;
					}
					
			}

			// анимация прицела
			public void aimTutorial ()
			{
					// меням текст и шагаем в переменных
					game_init.tutorialStep ++;
					// The three-second delay runs through startTutorial(4), which increments
					// tutorialStep again.
					Invoke ("aimTutorial2", 3);
			}

			// по новой - 4 шаг
			public void aimTutorial2 ()
			{
					startTutorial(4);
			}
			
			// гоу гоу
			public void tutorialSetGo ()
			{
					startTutorial		(game_init.tutorialStep);
			}

			/// <summary>
			/// Uses the turorialText slot for a connection hint at y -250 and does nothing while a
			/// tutorial or hint text exists, so it never replaces tutorial text.
			/// </summary>
			public void checkInternet ()
			{
				if (turorialText != null)
				{
					return;
				}
				
				turorialText = Instantiate(PrefabManager.Instance.tutorialText, new Vector3 (0 , -250, -0.5f), PrefabManager.Instance.tutorialText.transform.rotation) as GameObject;
							
					turorialText.transform.SetParent(canvasObj.transform);

				turorialText.GetComponent <UnityEngine.UI.Text > ().text = text_base.Instance.getTextByID ("check_internet");

			}
			
			////////ЗВУКИ///////
			
			// плавное переключение между музыкой в игре и музыкой босса
			public void changeMusicBoss ()
			{					
					// Started by name so that ChangeMusic can stop itself by the same name.
					StartCoroutine("ChangeMusic");
			}
			
			/// <summary>
			/// Crossfades from musicIngame to musicBoss. The timer adds Time.deltaTime on each pass
			/// while each pass waits 0.02 s, and the loop ends once the timer reaches 0.25. For
			/// example, at a timer of 0.1 the game music is at 0.14 and the boss music at 0.1; the
			/// final lines then set exact volumes of 0 and 0.25.
			/// </summary>
			IEnumerator ChangeMusic ()
			{
					float fTimeCounter	= 0; 
					
					AudioSource audio1	= musicIngame;
					AudioSource audio2	= musicBoss;
					
					while (fTimeCounter < 0.25f)
					{
						// Prints the timer to the Unity console on every step of the fade.
						print (fTimeCounter);
						
						fTimeCounter = Mathf.Clamp01(fTimeCounter + Time.deltaTime); 
				 	
				    	if (audio1 != null) 
						{ 
				        	audio1.volume = 0.24f - fTimeCounter; 
						} 
				     	
				    	if (audio2 != null) 
						{ 
				        	audio2.volume = fTimeCounter; 
						} 
				    	
				     	yield return new WaitForSeconds (0.02f); 
					}
					
					audio1.volume = 0;
					audio2.volume = 0.25f;
					
					// The coroutine ends after this line whether or not it is stopped here.
					StopCoroutine ("ChangeMusic");
			} 
}
