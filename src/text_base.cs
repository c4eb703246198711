/*
 * Serves interface texts in English or Russian by string ID from one static table that every
 * instance shares. Each ID maps to a two-item array, English first and Russian second.
 * `getTextByID` returns the Russian entry only when `currentLang` is exactly "RU" and the English
 * one for any other value. An ID missing from the table gives an empty string. `Awake` publishes
 * the component through `Instance` for other scripts to call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localized texts by ID: English and Russian. Unknown IDs give an empty string.
/// </summary>
public class text_base : MonoBehaviour 
{
	//переменные
	public static text_base Instance;
	
	// "EN" or "RU", set by interface_controller from the chosen language
	public static string currentLang = "EN";
	
	// ID -> { EN, RU }
	private static Dictionary<string, string[]> texts = new Dictionary<string, string[]>()
	{
		{ "currentLanguage", new string[] { "LANGUAGE: ENGLISH", "ЯЗЫК: РУССКИЙ" } },
		{ "txt_language", new string[] { "LANGUAGE: ENGLISH", "ЯЗЫК: РУССКИЙ" } },
		{ "txt_loading", new string[] { "LOADING...", "ЗАГРУЗКА..." } },
		{ "txt_startgame", new string[] { "START GAME", "НАЧАТЬ ИГРУ" } },
		{ "txt_options", new string[] { "OPTIONS", "НАСТРОЙКИ" } },
		{ "txt_select_vehicle", new string[] { "SELECT VEHICLE", "ВЫБОР ТЕХНИКИ" } },
		{ "txt_play", new string[] { "PLAY", "ИГРАТЬ" } },
		{ "txt_dialog", new string[] { "NO LIVES LEFT. WATCH A VIDEO FOR 5 LIVES?", "ЖИЗНИ КОНЧИЛИСЬ. ПОСМОТРЕТЬ ВИДЕО ЗА 5 ЖИЗНЕЙ?" } },
		{ "txt_soundon", new string[] { "SOUND: ON", "ЗВУК: ВКЛ" } },
		{ "txt_soundoff", new string[] { "SOUND: OFF", "ЗВУК: ВЫКЛ" } },
		{ "txt_musicon", new string[] { "MUSIC: ON", "МУЗЫКА: ВКЛ" } },
		{ "txt_musicoff", new string[] { "MUSIC: OFF", "МУЗЫКА: ВЫКЛ" } },
		{ "txt_gpgson", new string[] { "PLAY GAMES: ON", "PLAY GAMES: ВКЛ" } },
		{ "txt_gpgsoff", new string[] { "PLAY GAMES: OFF", "PLAY GAMES: ВЫКЛ" } },
		{ "txt_pause", new string[] { "PAUSE", "ПАУЗА" } },
		{ "txt_resume", new string[] { "RESUME", "ПРОДОЛЖИТЬ" } },
		{ "txt_exit", new string[] { "EXIT", "ВЫХОД" } },
		
		// mission statistics
		{ "txt_ms_mission_stats", new string[] { "MISSION FAILED", "МИССИЯ ПРОВАЛЕНА" } },
		{ "txt_ms_mission_stats_completed", new string[] { "MISSION COMPLETED", "МИССИЯ ВЫПОЛНЕНА" } },
		{ "txt_ms_scoressaved", new string[] { "NEXT LEVEL UNLOCKED", "СЛЕДУЮЩИЙ УРОВЕНЬ ОТКРЫТ" } },
		{ "txt_ms_scoressaved_empty", new string[] { "", "" } },
		{ "txt_ms_distance", new string[] { "DISTANCE", "ДИСТАНЦИЯ" } },
		{ "txt_ms_kills", new string[] { "KILLS", "УБИТО" } },
		{ "txt_ms_vehicles", new string[] { "VEHICLES", "ТЕХНИКА" } },
		{ "txt_ms_achievements", new string[] { "ACHIEVEMENTS", "ДОСТИЖЕНИЯ" } },
		{ "txt_ms_score", new string[] { "SCORE", "ОЧКИ" } },
		
		// tutorial and notices
		{ "tutorial_step_01", new string[] { "SWIPE RIGHT TO CHANGE LANE", "ПРОВЕДИ ВПРАВО, ЧТОБЫ СМЕНИТЬ ПОЛОСУ" } },
		{ "tutorial_step_02", new string[] { "SWIPE LEFT TO GO BACK", "ПРОВЕДИ ВЛЕВО, ЧТОБЫ ВЕРНУТЬСЯ" } },
		{ "tutorial_step_03", new string[] { "HOLD TO FIRE THE MACHINE GUN", "УДЕРЖИВАЙ, ЧТОБЫ СТРЕЛЯТЬ ИЗ ПУЛЕМЁТА" } },
		{ "tutorial_step_04", new string[] { "TAP THE TARGET BEHIND THE WALL TO FIRE THE CANNON", "КОСНИСЬ ЦЕЛИ ЗА СТЕНОЙ, ЧТОБЫ ВЫСТРЕЛИТЬ ИЗ ПУШКИ" } },
		{ "tutorial_step_05", new string[] { "GET READY!", "ПРИГОТОВЬСЯ!" } },
		{ "tutorial_step_06", new string[] { "GO!", "ВПЕРЁД!" } },
		{ "check_internet", new string[] { "CHECK YOUR INTERNET CONNECTION", "ПРОВЕРЬ ПОДКЛЮЧЕНИЕ К ИНТЕРНЕТУ" } },
		{ "special_ready", new string[] { "SPECIAL READY! TAP THE VEHICLE", "УМЕНИЕ ГОТОВО! КОСНИСЬ ТЕХНИКИ" } },
		
		// achievements
		{ "ach_smashed", new string[] { "SMASHED", "РАЗДАВЛЕН" } },
		{ "ach_rocket_shot", new string[] { "ROCKET SHOT DOWN", "РАКЕТА СБИТА" } },
		{ "ach_boss_0_1", new string[] { "MECH DESTROYED BY JEEP", "МЕХ УНИЧТОЖЕН ДЖИПОМ" } },
		{ "ach_boss_1_1", new string[] { "MECH DESTROYED BY BRADLEY", "МЕХ УНИЧТОЖЕН БРЭДЛИ" } },
		{ "ach_boss_2_1", new string[] { "MECH DESTROYED BY PYRO", "МЕХ УНИЧТОЖЕН ПИРО" } },
		{ "ach_boss_0_2", new string[] { "COPTER DESTROYED BY JEEP", "ВЕРТОЛЁТ УНИЧТОЖЕН ДЖИПОМ" } },
		{ "ach_boss_1_2", new string[] { "COPTER DESTROYED BY BRADLEY", "ВЕРТОЛЁТ УНИЧТОЖЕН БРЭДЛИ" } },
		{ "ach_boss_2_2", new string[] { "COPTER DESTROYED BY PYRO", "ВЕРТОЛЁТ УНИЧТОЖЕН ПИРО" } },
		{ "ach_boss_0_3", new string[] { "TANK DESTROYED BY JEEP", "ТАНК УНИЧТОЖЕН ДЖИПОМ" } },
		{ "ach_boss_1_3", new string[] { "TANK DESTROYED BY BRADLEY", "ТАНК УНИЧТОЖЕН БРЭДЛИ" } },
		{ "ach_boss_2_3", new string[] { "TANK DESTROYED BY PYRO", "ТАНК УНИЧТОЖЕН ПИРО" } },
		{ "ach_death_from_fire", new string[] { "BURNED", "СОЖЖЁН" } },
		{ "ach_death_from_fireAndBullet", new string[] { "BURNED AND SHOT", "СОЖЖЁН И ЗАСТРЕЛЕН" } },
		{ "ach_death_from_fireAndExplosion", new string[] { "BURNED AND BLOWN UP", "СОЖЖЁН И ВЗОРВАН" } },
		{ "ach_smashedAndFire", new string[] { "BURNED AND SMASHED", "СОЖЖЁН И РАЗДАВЛЕН" } },
		{ "ach_driver_good", new string[] { "GOOD DRIVER", "ХОРОШИЙ ВОДИТЕЛЬ" } },
		{ "ach_driver_great", new string[] { "GREAT DRIVER", "ОТЛИЧНЫЙ ВОДИТЕЛЬ" } },
		{ "ach_driver_master", new string[] { "MASTER DRIVER", "МАСТЕР ВОЖДЕНИЯ" } },
		{ "ach_death_from_explosion", new string[] { "BLOWN UP", "ВЗОРВАН" } },
		{ "ach_killed_by_log", new string[] { "KILLED BY A LOG", "УБИТ БРЕВНОМ" } }
	};
	
	//функции
	void Start () 
	{
		
	}//end func
	
	/// <summary>
	/// Each instance that wakes replaces `Instance`, so with several instances the last one to wake
	/// is the one callers reach. Before any wakes, `Instance` is null.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Looks the ID up once and then picks the column. With `currentLang` "RU", "txt_play" gives
	/// the second entry. With "EN", or any other value such as "DE", it gives the first. A null
	/// `ID` makes `Dictionary.TryGetValue` throw `ArgumentNullException`.
	/// </summary>
	public string getTextByID(string ID)
	{
		string[] text;
		
		if (!texts.TryGetValue(ID, out text))
		{
			// Callers cannot tell a missing ID from one whose text is empty, such as
			// "txt_ms_scoressaved_empty", because both give an empty string.
			return string.Empty;
		}
		
		// The comparison is exact and case-sensitive, so "ru" falls through to English.
		if (currentLang == "RU")
		{
			return text[1];
		}
		
		return text[0];
	}//end func
}//end class
