/*
 * Keeps a rigidbody drifting sideways at a random constant speed, bobbing vertically along a sine
 * wave, and spinning from a random torque applied at start and every 10 seconds.
 */
using System;

[Serializable]
public partial class floating_object_js : UnityEngine.MonoBehaviour {
    public floating_object_js() {
        verticalSpeed = 1;
        verticalDistance = 1f;
        horizontalSpeed = 1;
        spinSpeed = 1;
    }

    public virtual void Start() {
        xMovement = UnityEngine.Random.Range(-0.5f, 0.5f) * horizontalSpeed;
        // The same torque values are reused every 10 seconds, so the spin axis never changes.
        xtorque = UnityEngine.Random.Range(-5f, 5f) * spinSpeed;
        ytorque = UnityEngine.Random.Range(-5f, 5f) * spinSpeed;
        ztorque = UnityEngine.Random.Range(-5f, 5f) * spinSpeed;
        ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddRelativeTorque(new UnityEngine.Vector3(xtorque, ytorque, ztorque));
    }

    public virtual void FixedUpdate() {
        // When sine reaches pi, sw is raised and sine reset to 0; the next step clears sw without
        // advancing.
        if (!(sine >= 3.1415927f) && sw == 0) sine += UnityEngine.Time.deltaTime;
        if (!(sine < 3.1415927f)) sw = 1;
        if (!(sine > 0)) sw = 0;
        if (!(sine < 0) && sw == 1) sine = 0;
        ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).velocity = new UnityEngine.Vector3(xMovement, UnityEngine.Mathf.Sin(2 * sine * verticalSpeed) * verticalDistance, 0);
        if (!(timer >= 10)) timer += UnityEngine.Time.deltaTime;
        if (!(timer < 10)) {
            timer = 0;
            ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddRelativeTorque(new UnityEngine.Vector3(xtorque, ytorque, ztorque));
        }
    }

    public virtual void Main() {
    }
}
