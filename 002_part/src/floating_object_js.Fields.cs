
public partial class floating_object_js
{
    public float verticalSpeed;
    public float verticalDistance;
    public float horizontalSpeed;
    public float spinSpeed;
    /// <summary>
    /// Private, so only code in this class's own partial parts reads or sets these.
    /// </summary>
    float xMovement;
    float xtorque;
    float ytorque;
    float ztorque;
    float sine;
    float timer;
    int sw;
}
