public class UIIngameMoney : UIIngameObject //인게임 골드 라벨 ("Label_Money")
{
}
