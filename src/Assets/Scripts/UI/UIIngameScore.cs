public class UIIngameScore : UIIngameObject //인게임 점수 라벨 ("Label_Score")
{
}
