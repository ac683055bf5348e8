// 샘플 총알들의 공통 타입
public interface BulletObject
{
}
