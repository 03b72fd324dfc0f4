/*
 * Supplies fixed string keys for game data entries, grouped by field-name prefix: 40 level keys, 8
 * car keys, 120 item keys (five Paint, five Borad and five Wheel keys for each of cars 1 to 8),
 * one user data key and 4 scene keys. Each value is its field name with everything up to and
 * including the first underscore removed, so LevelData_level3 holds "level3" and Item_car2_Wheel4
 * holds "car2_Wheel4". Every member is a static field, so callers read the keys through the class
 * name without creating an instance. A key read here can be passed as the dataKey of
 * GDELevelDataData.LoadFromDict or LoadFromSavedData, which prefixes each stored value name with
 * it, giving names such as "level1_hp".
 */
namespace GameDataEditor
{
    /// <summary>
    /// Holds no instance state. The fields get their values once, when the type is first
    /// initialized. They are static but neither readonly nor const, so an assignment anywhere in
    /// the program changes the key that every later reader sees.
    /// </summary>
    public class GDEItemKeys
    {
        /// <summary>
        /// Creating an instance gives access to nothing extra, since every member below is static.
        /// </summary>
        public GDEItemKeys() { } // empty public constructor
        /// <summary>
        /// Level keys run from level1 through level40 in field order, and the number in each name
        /// matches the number in its value, so LevelData_level7 holds "level7".
        /// </summary>
        public static string LevelData_level1 = "level1";
        public static string LevelData_level2 = "level2";
        public static string LevelData_level3 = "level3";
        public static string LevelData_level4 = "level4";
        public static string LevelData_level5 = "level5";
        public static string LevelData_level6 = "level6";
        public static string LevelData_level7 = "level7";
        public static string LevelData_level8 = "level8";
        public static string LevelData_level9 = "level9";
        /// <summary>
        /// In an ordinal string comparison "level10" sorts before "level2", so ordering these keys
        /// by value puts level10 through level19 between level1 and level2; parse out the number
        /// for numeric order.
        /// </summary>
        public static string LevelData_level10 = "level10";
        public static string LevelData_level11 = "level11";
        public static string LevelData_level12 = "level12";
        public static string LevelData_level13 = "level13";
        public static string LevelData_level14 = "level14";
        public static string LevelData_level15 = "level15";
        public static string LevelData_level16 = "level16";
        public static string LevelData_level17 = "level17";
        public static string LevelData_level18 = "level18";
        public static string LevelData_level19 = "level19";
        public static string LevelData_level20 = "level20";
        public static string LevelData_level21 = "level21";
        public static string LevelData_level22 = "level22";
        public static string LevelData_level23 = "level23";
        public static string LevelData_level24 = "level24";
        public static string LevelData_level25 = "level25";
        public static string LevelData_level26 = "level26";
        public static string LevelData_level27 = "level27";
        public static string LevelData_level28 = "level28";
        public static string LevelData_level29 = "level29";
        public static string LevelData_level30 = "level30";
        public static string LevelData_level31 = "level31";
        public static string LevelData_level32 = "level32";
        public static string LevelData_level33 = "level33";
        public static string LevelData_level34 = "level34";
        public static string LevelData_level35 = "level35";
        public static string LevelData_level36 = "level36";
        public static string LevelData_level37 = "level37";
        public static string LevelData_level38 = "level38";
        public static string LevelData_level39 = "level39";
        /// <summary>
        /// level40 is the last level key. GDELevelDataData builds its stored names from the string
        /// value, not the field name, so a new level needs both a field here and data saved under
        /// that same string.
        /// </summary>
        public static string LevelData_level40 = "level40";
        /// <summary>
        /// Car keys are declared out of numeric order (7, 8, 1, 3, 2, 5, 4, 6). This has no effect
        /// on their values, because each field still holds the string that matches its own number.
        /// </summary>
        public static string Car_car7 = "car7";
        public static string Car_car8 = "car8";
        public static string Car_car1 = "car1";
        public static string Car_car3 = "car3";
        public static string Car_car2 = "car2";
        public static string Car_car5 = "car5";
        public static string Car_car4 = "car4";
        public static string Car_car6 = "car6";
        /// <summary>
        /// Item keys come in blocks of 15 per car, in the order Paint1 to Paint5, Borad1 to Borad5,
        /// then Wheel1 to Wheel5. Each value is the car key, an underscore, then the part and its
        /// number, so Item_car1_Paint1 holds "car1_Paint1".
        /// </summary>
        public static string Item_car1_Paint1 = "car1_Paint1";
        public static string Item_car1_Paint2 = "car1_Paint2";
        public static string Item_car1_Paint3 = "car1_Paint3";
        public static string Item_car1_Paint4 = "car1_Paint4";
        public static string Item_car1_Paint5 = "car1_Paint5";
        /// <summary>
        /// The Borad entries use this spelling in both the field name and the value, so any code
        /// that matches item strings against them must use the same spelling.
        /// </summary>
        public static string Item_car1_Borad1 = "car1_Borad1";
        public static string Item_car1_Borad2 = "car1_Borad2";
        public static string Item_car1_Borad3 = "car1_Borad3";
        public static string Item_car1_Borad4 = "car1_Borad4";
        public static string Item_car1_Borad5 = "car1_Borad5";
        public static string Item_car1_Wheel1 = "car1_Wheel1";
        public static string Item_car1_Wheel2 = "car1_Wheel2";
        public static string Item_car1_Wheel3 = "car1_Wheel3";
        public static string Item_car1_Wheel4 = "car1_Wheel4";
        public static string Item_car1_Wheel5 = "car1_Wheel5";
        /// <summary>
        /// The car2 block repeats the car1 layout, and the blocks continue through car8, giving 8
        /// times 15 = 120 item keys.
        /// </summary>
        public static string Item_car2_Paint1 = "car2_Paint1";
        public static string Item_car2_Paint2 = "car2_Paint2";
        public static string Item_car2_Paint3 = "car2_Paint3";
        public static string Item_car2_Paint4 = "car2_Paint4";
        public static string Item_car2_Paint5 = "car2_Paint5";
        public static string Item_car2_Borad1 = "car2_Borad1";
        public static string Item_car2_Borad2 = "car2_Borad2";
        public static string Item_car2_Borad3 = "car2_Borad3";
        public static string Item_car2_Borad4 = "car2_Borad4";
        public static string Item_car2_Borad5 = "car2_Borad5";
        public static string Item_car2_Wheel1 = "car2_Wheel1";
        public static string Item_car2_Wheel2 = "car2_Wheel2";
        public static string Item_car2_Wheel3 = "car2_Wheel3";
        public static string Item_car2_Wheel4 = "car2_Wheel4";
        public static string Item_car2_Wheel5 = "car2_Wheel5";
        public static string Item_car3_Paint1 = "car3_Paint1";
        public static string Item_car3_Paint2 = "car3_Paint2";
        public static string Item_car3_Paint3 = "car3_Paint3";
        public static string Item_car3_Paint4 = "car3_Paint4";
        public static string Item_car3_Paint5 = "car3_Paint5";
        public static string Item_car3_Borad1 = "car3_Borad1";
        public static string Item_car3_Borad2 = "car3_Borad2";
        public static string Item_car3_Borad3 = "car3_Borad3";
        public static string Item_car3_Borad4 = "car3_Borad4";
        public static string Item_car3_Borad5 = "car3_Borad5";
        public static string Item_car3_Wheel1 = "car3_Wheel1";
        public static string Item_car3_Wheel2 = "car3_Wheel2";
        public static string Item_car3_Wheel3 = "car3_Wheel3";
        public static string Item_car3_Wheel4 = "car3_Wheel4";
        public static string Item_car3_Wheel5 = "car3_Wheel5";
        public static string Item_car4_Paint1 = "car4_Paint1";
        public static string Item_car4_Paint2 = "car4_Paint2";
        public static string Item_car4_Paint3 = "car4_Paint3";
        public static string Item_car4_Paint4 = "car4_Paint4";
        public static string Item_car4_Paint5 = "car4_Paint5";
        public static string Item_car4_Borad1 = "car4_Borad1";
        public static string Item_car4_Borad2 = "car4_Borad2";
        public static string Item_car4_Borad3 = "car4_Borad3";
        public static string Item_car4_Borad4 = "car4_Borad4";
        public static string Item_car4_Borad5 = "car4_Borad5";
        public static string Item_car4_Wheel1 = "car4_Wheel1";
        public static string Item_car4_Wheel2 = "car4_Wheel2";
        public static string Item_car4_Wheel3 = "car4_Wheel3";
        public static string Item_car4_Wheel4 = "car4_Wheel4";
        public static string Item_car4_Wheel5 = "car4_Wheel5";
        public static string Item_car5_Paint1 = "car5_Paint1";
        public static string Item_car5_Paint2 = "car5_Paint2";
        public static string Item_car5_Paint3 = "car5_Paint3";
        public static string Item_car5_Paint4 = "car5_Paint4";
        public static string Item_car5_Paint5 = "car5_Paint5";
        public static string Item_car5_Borad1 = "car5_Borad1";
        public static string Item_car5_Borad2 = "car5_Borad2";
        public static string Item_car5_Borad3 = "car5_Borad3";
        public static string Item_car5_Borad4 = "car5_Borad4";
        public static string Item_car5_Borad5 = "car5_Borad5";
        public static string Item_car5_Wheel1 = "car5_Wheel1";
        public static string Item_car5_Wheel2 = "car5_Wheel2";
        public static string Item_car5_Wheel3 = "car5_Wheel3";
        public static string Item_car5_Wheel4 = "car5_Wheel4";
        public static string Item_car5_Wheel5 = "car5_Wheel5";
        public static string Item_car6_Paint1 = "car6_Paint1";
        public static string Item_car6_Paint2 = "car6_Paint2";
        public static string Item_car6_Paint3 = "car6_Paint3";
        public static string Item_car6_Paint4 = "car6_Paint4";
        public static string Item_car6_Paint5 = "car6_Paint5";
        public static string Item_car6_Borad1 = "car6_Borad1";
        public static string Item_car6_Borad2 = "car6_Borad2";
        public static string Item_car6_Borad3 = "car6_Borad3";
        public static string Item_car6_Borad4 = "car6_Borad4";
        public static string Item_car6_Borad5 = "car6_Borad5";
        public static string Item_car6_Wheel1 = "car6_Wheel1";
        public static string Item_car6_Wheel2 = "car6_Wheel2";
        public static string Item_car6_Wheel3 = "car6_Wheel3";
        public static string Item_car6_Wheel4 = "car6_Wheel4";
        public static string Item_car6_Wheel5 = "car6_Wheel5";
        public static string Item_car7_Paint1 = "car7_Paint1";
        public static string Item_car7_Paint2 = "car7_Paint2";
        public static string Item_car7_Paint3 = "car7_Paint3";
        public static string Item_car7_Paint4 = "car7_Paint4";
        public static string Item_car7_Paint5 = "car7_Paint5";
        public static string Item_car7_Borad1 = "car7_Borad1";
        public static string Item_car7_Borad2 = "car7_Borad2";
        public static string Item_car7_Borad3 = "car7_Borad3";
        public static string Item_car7_Borad4 = "car7_Borad4";
        public static string Item_car7_Borad5 = "car7_Borad5";
        public static string Item_car7_Wheel1 = "car7_Wheel1";
        public static string Item_car7_Wheel2 = "car7_Wheel2";
        public static string Item_car7_Wheel3 = "car7_Wheel3";
        public static string Item_car7_Wheel4 = "car7_Wheel4";
        public static string Item_car7_Wheel5 = "car7_Wheel5";
        /// <summary>
        /// car8 is the last item block, so a car added to the Car keys above gets no item keys
        /// until its own block is added here.
        /// </summary>
        public static string Item_car8_Paint1 = "car8_Paint1";
        public static string Item_car8_Paint2 = "car8_Paint2";
        public static string Item_car8_Paint3 = "car8_Paint3";
        public static string Item_car8_Paint4 = "car8_Paint4";
        public static string Item_car8_Paint5 = "car8_Paint5";
        public static string Item_car8_Borad1 = "car8_Borad1";
        public static string Item_car8_Borad2 = "car8_Borad2";
        public static string Item_car8_Borad3 = "car8_Borad3";
        public static string Item_car8_Borad4 = "car8_Borad4";
        public static string Item_car8_Borad5 = "car8_Borad5";
        public static string Item_car8_Wheel1 = "car8_Wheel1";
        public static string Item_car8_Wheel2 = "car8_Wheel2";
        public static string Item_car8_Wheel3 = "car8_Wheel3";
        public static string Item_car8_Wheel4 = "car8_Wheel4";
        public static string Item_car8_Wheel5 = "car8_Wheel5";
        /// <summary>
        /// The single user data key carries no car, level or scene number. It is the only value in
        /// the class that starts with an uppercase letter, so comparisons against it are
        /// case-sensitive by default.
        /// </summary>
        public static string UserData_UserData = "UserData";
        /// <summary>
        /// Scene keys run from scene1 through scene4 and follow the same name-to-value pattern as
        /// the level keys.
        /// </summary>
        public static string SceneData_scene1 = "scene1";
        public static string SceneData_scene2 = "scene2";
        public static string SceneData_scene3 = "scene3";
        public static string SceneData_scene4 = "scene4";
    }
}
