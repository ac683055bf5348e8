// common type of the sample bullets
public interface BulletObject
{
}
