/// <summary>
/// 设置面板里音乐，音效开关的物体
/// </summary>
[System.Serializable]
public class GameObjectMusic_Sound
{
}
