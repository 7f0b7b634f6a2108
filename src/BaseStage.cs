/// <summary>
/// Stage ids. A LevelEnum value cast to int is the index into QuestManager's stage clear list, so
/// Simple_Stage1 is 0 and Simple_Stage20 is 19.
/// </summary>
public class BaseStage
{
    public enum LevelEnum
    {
        Simple_Stage1,
        Simple_Stage2,
        Simple_Stage3,
        Simple_Stage4,
        Simple_Stage5,
        Simple_Stage6,
        Simple_Stage7,
        Simple_Stage8,
        Simple_Stage9,
        Simple_Stage10,
        Simple_Stage11,
        Simple_Stage12,
        Simple_Stage13,
        Simple_Stage14,
        Simple_Stage15,
        Simple_Stage16,
        Simple_Stage17,
        Simple_Stage18,
        Simple_Stage19,
        Simple_Stage20
    }
}
