
/// <summary>
/// An animation of the hero.
/// </summary>
public interface BombaAnimation
{
    void playAnimation();
}
