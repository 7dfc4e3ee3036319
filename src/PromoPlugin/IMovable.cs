namespace PromoPlugin
{
    /// <summary>
    /// Something that scrolls at a speed set from outside each frame.
    /// </summary>
    public interface IMovable
    {
        void SetSpeed(float speed);
    }
}
