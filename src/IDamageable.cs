/// <summary>
/// Something that bullets and the sword can hurt.
/// </summary>
public interface IDamageable
{
    void TakeDame(int dmg);
}
