/*
 * Holds a set of child particle emitters on or off to show a gun shot. Start gathers the emitters
 * and forces them off. Each switch-on through ChangeState plays them all and arms a 0.2-second
 * timer, which Update counts down before switching them off again.
 */
using UnityEngine;

public class GunShot : MonoBehaviour
{
    private bool cState;
    private ParticleSystem[] _emitters;
    private float _firePause;

    void Start()
    {
        // Starting from true keeps the ChangeState(false) call below from hitting the early
        // return, so every emitter is activated and stopped once at startup.
        cState = true;
        _emitters = GetComponentsInChildren<ParticleSystem>();
        ChangeState(false);
    }

    public void ChangeState(bool p_newState)
    {
        // Repeated calls with the current state do nothing; a second fire while already on does
        // not restart the 0.2-second timer.
        if (cState == p_newState)
        {
            return;
        }
        cState = p_newState;
        if (_emitters != null)
        {
            for (int i = 0; i < _emitters.Length; i++)
            {
                ParticleSystem emitter = _emitters[i];

                if (!emitter.gameObject.activeInHierarchy)
                {
                    emitter.gameObject.SetActive(true);
                }

                if (p_newState)
                {
                    emitter.Play();
                }
                else
                {
                    emitter.Stop();
                }
            }

            if (p_newState)
            {
                _firePause = 0.2f;
            }
        }
    }

    void Update() {
        if (_firePause > 0)
        {
            _firePause -= Time.deltaTime;
            if (_firePause <= 0)
            {
                ChangeState(false);
            }
        }
    }
}
