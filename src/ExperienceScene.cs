/// <summary>
/// 体验中的情景（剧本描述按此顺序排列）
/// </summary>
public enum ExperienceScene
{
    Scene1, Scene2, Scene3, Scene4to0, Scene4to1, Scene4to2
}
