using System.Collections.Generic;

/// <summary>
/// The dialog flags shared by the dialog and the game's scripts. The dialog sets most of them; the
/// scripts read them every frame and clear the one-shot ones.
/// </summary>
public static class PublicEnums
{
    public enum DialogFlag
    {
        Iron_Quest_started,
        Duck_Quest_started,
        Duck_Quest_finished,
        Interview_done,
        Lemon1_Quest_started,
        Lemon2_Quest_started,
        Lemon2_Quest_finished,
        Lee_Questrecieved,
        Compas_Questrecieved,
        Lee_Interviewdone,
        Laptop_quest_started,
        Laptop_quest_finished,
        LaptopBroken_get,
        Laptop_in_inventory,
        LaptopFixed_get,
        LaptopFixed_in_inventory,
        LaptopFixed_give_away,
        Lemon_in_Inventory,
        Lemon_give_away,
        Iron_give_away,
        Duck_give_away,
        Compass_give_away,
        Calibration_done,
        Sticker
    }

    private static readonly HashSet<DialogFlag> setFlags = new HashSet<DialogFlag>();

    public static bool GetDialogFlag(DialogFlag flag)
    {
        return setFlags.Contains(flag);
    }

    public static void SetDialogFlag(DialogFlag flag, bool value)
    {
        if (value)
        {
            setFlags.Add(flag);
        }
        else
        {
            setFlags.Remove(flag);
        }
    }
}
