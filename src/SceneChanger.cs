/// <summary>
/// The chosen map (season), 0..3. It is kept in UserData.nowScene as the SceneData key
/// "scene1".."scene4", so the choice survives a restart.
/// </summary>
public static class SceneChanger
{
    public static int index
    {
        get
        {
            string scene = Main.Singleton().GetUserData().nowScene;
            int number;
            if (scene != null && scene.StartsWith("scene") && int.TryParse(scene.Substring(5), out number) && number >= 1 && number <= 4)
                return number - 1;
            return 0;
        }
        set
        {
            Main.Singleton().GetUserData().nowScene = "scene" + (value + 1);
        }
    }
}
