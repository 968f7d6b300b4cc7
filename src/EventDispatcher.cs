/*
 * A static hub that lets game objects talk without holding references to each other. Each kind of
 * event has a delegate type, a static event that listeners join with +=, and a static raise
 * method. Raising an event calls every subscribed handler at once on the caller's stack, in the
 * order the handlers were added, and does nothing when no one has subscribed. Handlers may raise
 * further events, so calls nest. For example, GameManager answers EndLevel by raising StartLevel,
 * and LevelSwitch answers that by raising Button and Clear, all before the first raise returns.
 */
using UnityEngine;

public class EventDispatcher
{
    // в делегате будут все методы, которые мы в конечном счете будем вызывать
    public delegate void MouseDown_Handler(Transform hit);
    public delegate void Mouse_Handler(Transform hit, Vector3 point);
    public delegate void MouseUp_Handler(Transform hit);
    public delegate void Button_Handler(string e);
    public delegate void Slider_Handler(string e, float v);
    public delegate void SaveData_Handler();
    public delegate void StartGame_Handler();
    public delegate void PlayerNameChanged_Handler(string e);
    public delegate void Score_Handler(int score);
    public delegate void Damage_Handler(int damage, Vector3 point, Transform blood);
    public delegate void Bonus_Handler(Bonus bonus);
    public delegate void Clear_Handler();
    public delegate void GameEnd_Handler();
    public delegate void Info_Handler(string e, Color color);
    public delegate void FlyText_Handler(string text, Vector3 point, Color color);
    public delegate void InsectDie_Handler(InsectType type);
    public delegate void GameOver_Handler();
    public delegate void CarDamage_Handler();
    public delegate void RoadSign_Handler(RoadSignType type, string text);
    public delegate void StartLevel_Handler();
    public delegate void EndLevel_Handler();
    public delegate void Parking_Handler();
    public delegate void Stop_Handler();

    // static means that you can call these events from anywhere as in 
    // EventDispatcher.MouseDown_AddEvent +=  etc.

    public static event MouseDown_Handler MouseDown_AddEvent;
    /// <summary>
    /// Only this class can invoke these events. Other scripts can only add or remove handlers,
    /// which is why each event needs the matching raise method below.
    /// </summary>
    public static event Mouse_Handler Mouse_AddEvent;
    public static event MouseUp_Handler MouseUp_AddEvent;
    public static event Button_Handler Button_AddEvent;
    public static event Slider_Handler Slider_AddEvent;

    public static event SaveData_Handler SaveData_AddEvent;
    public static event StartGame_Handler StartGame_AddEvent;
    public static event PlayerNameChanged_Handler PlayerNameChanged_AddEvent;

    public static event Score_Handler Score_AddEvent;
    public static event Damage_Handler Damage_AddEvent;
    public static event Bonus_Handler Bonus_AddEvent;
    public static event Clear_Handler Clear_AddEvent;
    public static event GameEnd_Handler GameEnd_AddEvent;
    public static event Info_Handler Info_AddEvent;
    public static event FlyText_Handler FlyText_AddEvent;
    public static event InsectDie_Handler InsectDie_AddEvent;
    public static event GameOver_Handler GameOver_AddEvent;
    public static event CarDamage_Handler CarDamage_AddEvent;
    public static event RoadSign_Handler RoadSign_AddEvent;
    public static event StartLevel_Handler StartLevel_AddEvent;
    public static event EndLevel_Handler EndLevel_AddEvent;
    public static event Parking_Handler Parking_AddEvent;
    public static event Stop_Handler Stop_AddEvent;

    // static функция для вызова событий
    // любой скрипт теперь может звать MouseDown_Event(transform hit) для любого события
    // каждый, кто Slider_AddEvent += functionname превращается в дочернего и получит ивент

    public static void MouseDown_Event(Transform hit)
    {
        // An event with no subscribers reads as null, and invoking null would throw, so this check
        // turns raising with no listeners into a no-op.
        if(MouseDown_AddEvent != null)
        {
            // If a handler throws, the handlers after it are skipped and the exception reaches
            // whoever raised the event.
            MouseDown_AddEvent(hit);
        }
    }

    public static void Mouse_Event(Transform hit, Vector3 point)
    {
        if(Mouse_AddEvent != null)
        {
            Mouse_AddEvent(hit, point);
        }
    }

    public static void MouseUp_Event(Transform hit)
    {
        if(MouseUp_AddEvent != null)
        {
            MouseUp_AddEvent(hit);
        }
    }

    /// <summary>
    /// LevelSwitch raises this with "HIGH_SCORE" right after it records the best score for a newly
    /// set level.
    /// </summary>
    public static void Button_Event(string e)
    {
        if(Button_AddEvent != null)
        {
            Button_AddEvent(e);
        }
    }

    public static void Slider_Event(string e, float v)
    {
        if(Slider_AddEvent != null)
        {
            Slider_AddEvent(e, v);
        }
    }

    public static void SaveData_Event()
    {
        if(SaveData_AddEvent != null)
        {
            SaveData_AddEvent();
        }
    }

    /// <summary>
    /// Listeners reset their per-run state here: insect counters, the score, the crack overlay and
    /// the level index.
    /// </summary>
    public static void StartGame_Event()
    {
        if(StartGame_AddEvent != null)
        {
            StartGame_AddEvent();
        }
    }

    public static void PlayerNameChanged_Event(string e)
    {
        if(PlayerNameChanged_AddEvent != null)
        {
            PlayerNameChanged_AddEvent(e);
        }
    }

    /// <summary>
    /// The value is an amount to add, not a total: Player adds it to its running score.
    /// </summary>
    public static void Score_Event(int score)
    {
        if(Score_AddEvent != null)
        {
            Score_AddEvent(score);
        }
    }

    /// <summary>
    /// Insect raises this when its attack clip finishes. Glass ignores the whole call when blood is
    /// null, so such a hit leaves no splat and adds no pane damage.
    /// </summary>
    public static void Damage_Event(int damage, Vector3 point, Transform blood)
    {
        if(Damage_AddEvent != null)
        {
            Damage_AddEvent(damage, point, blood);
        }
    }

    /// <summary>
    /// One bonus reaches every listener, and each listener acts only on its own types: Glass on
    /// Water and Health, Insects on Insects, Player on Star.
    /// </summary>
    public static void Bonus_Event(Bonus bonus)
    {
        if(Bonus_AddEvent != null)
        {
            Bonus_AddEvent(bonus);
        }
    }

    /// <summary>
    /// LevelSwitch raises this each time it sets up a level. Listeners reset per-level state such
    /// as pane damage, insect respawn flags and the star count.
    /// </summary>
    public static void Clear_Event()
    {
        if(Clear_AddEvent != null)
        {
            Clear_AddEvent();
        }
    }

    public static void GameEnd_Event()
    {
        if(GameEnd_AddEvent != null)
        {
            GameEnd_AddEvent();
        }
    }

    /// <summary>
    /// Used for short colored notices such as the combo count and the checkpoint message.
    /// </summary>
    public static void Info_Event(string e, Color color)
    {
        if(Info_AddEvent != null)
        {
            Info_AddEvent(e, color);
        }
    }

    public static void FlyText_Event(string text, Vector3 point, Color color)
    {
        if(FlyText_AddEvent != null)
        {
            FlyText_AddEvent(text, point, color);
        }
    }

    /// <summary>
    /// Insect raises this from Hit before it multiplies its score by GameManager.combo, so
    /// GameManager's handler has already counted this kill in the combo.
    /// </summary>
    public static void InsectDie_Event(InsectType type)
    {
        if(InsectDie_AddEvent != null)
        {
            InsectDie_AddEvent(type);
        }
    }

    /// <summary>
    /// Glass raises this about four seconds after CarDamage. GameManager then clears play and sets
    /// pause, which halts insect and level updates.
    /// </summary>
    public static void GameOver_Event()
    {
        if(GameOver_AddEvent != null)
        {
            GameOver_AddEvent();
        }
    }

    public static void CarDamage_Event()
    {
        if(CarDamage_AddEvent != null)
        {
            CarDamage_AddEvent();
        }
    }

    /// <summary>
    /// text may be empty: Insect passes string.Empty with its sign type, while LevelSwitch fills it
    /// in for town signs.
    /// </summary>
    public static void RoadSign_Event(RoadSignType type, string text)
    {
        if(RoadSign_AddEvent != null)
        {
            RoadSign_AddEvent(type, text);
        }
    }

    /// <summary>
    /// GameManager raises this from its EndLevel handler after stopping all sounds. LevelSwitch
    /// handles it by restarting the car and moving to the next level.
    /// </summary>
    public static void StartLevel_Event()
    {
        if(StartLevel_AddEvent != null)
        {
            StartLevel_AddEvent();
        }
    }

    public static void EndLevel_Event()
    {
        if(EndLevel_AddEvent != null)
        {
            EndLevel_AddEvent();
        }
    }

    /// <summary>
    /// LevelSwitch raises this once per level, when the car comes within 500 units of the
    /// checkpoint.
    /// </summary>
    public static void Parking_Event()
    {
        if(Parking_AddEvent != null)
        {
            Parking_AddEvent();
        }
    }

    /// <summary>
    /// Nothing raises or handles this event.
    /// </summary>
    public static void Stop_Event()
    {
        if(Stop_AddEvent != null)
        {
            Stop_AddEvent();
        }
    }
}
