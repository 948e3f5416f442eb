using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The village: one UIAge a age, the current one being the player's age.
/// </summary>
public class UIVillage : SingletonMonoBehaviour<UIVillage>
{
    public UIAge[] _ages = null;

    public UIAge _currentAge { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        SetCurrentAge();
    }

    public void SetCurrentAge()
    {
        _currentAge = _ages[FastEnumConvert.ToInt32(GameManager.Instance._playData._ageKind)];
    }

    public void SwitchParticleEffectAllAge(bool value)
    {
        for (int i = 0; i < _ages.Length; ++i)
            _ages[i]._effect.SetActive(value);
    }

    /// <summary>
    /// The age is cleared once its points reach the last build level of the remote settings; an
    /// age with no build levels is never cleared.
    /// </summary>
    public bool IsClearAge()
    {
        List<int> buildLevel;
        int age = FastEnumConvert.ToInt32(GameManager.Instance._playData._ageKind);
        if (!FireBaseDatabaseManager.Instance._buildLevelData.TryGetValue(age, out buildLevel) || buildLevel.Count == 0)
            return false;

        return GameManager.Instance._playData._agePoint >= buildLevel[buildLevel.Count - 1];
    }
}
