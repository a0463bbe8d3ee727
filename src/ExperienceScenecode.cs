/// <summary>
/// 当前所在情景，静态字段，跨场景保留
/// </summary>
public class ExperienceScenecode
{
    public static ExperienceScene _experienceScene;
}
