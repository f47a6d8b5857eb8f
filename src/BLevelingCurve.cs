/*
 * Builds an exponential table of experience per level in Awake, writes each value into
 * LevelingCurve as a key, and logs how each level's value differs from the one before.
 */
using UnityEngine;

public class BLevelingCurve : MonoBehaviour 
{

    public AnimationCurve LevelingCurve;
    private int[] m_aintExperiencePerLevel;

    public int MaxLevel = 20;
    public int StartXP = 50;
    public int EndXP = 9500;
	// Use this for initialization
	void Start () 
    {
        for (int intIndex = 0; intIndex < LevelingCurve.length; intIndex++)
        {
            int intKeyTime = (int)LevelingCurve.keys[intIndex].time;
            int intKeyVal = (int)LevelingCurve.keys[intIndex].value;
        }
	
	}

    void Awake()
    {
        // The cast to double makes the ratio real division. MaxLevel must be above 1, or the
        // division by zero yields infinity.
        double Growth = System.Math.Log((double)EndXP/StartXP) / (MaxLevel-1);
        double FirstTerm = StartXP / (System.Math.Exp(Growth) - 1);
        m_aintExperiencePerLevel = new int[MaxLevel]; 
        
        for (int intLevel = 1; intLevel <= MaxLevel; intLevel++)
        {
            int intTotalExperiencePerLevel = (int)System.Math.Round(FirstTerm * System.Math.Exp(Growth * (intLevel-1)));
            int intTotalExperiencePerNextLevel = (int)System.Math.Round(FirstTerm * System.Math.Exp(Growth * intLevel));

            // The gap between consecutive totals works out to StartXP times e^(Growth*(level-1)).
            // With the defaults, that is 50 at level 1 and 9500 at level 20. Subtracting StartXP
            // stores roughly 0 and 9450.
            m_aintExperiencePerLevel[intLevel-1] = intTotalExperiencePerNextLevel - intTotalExperiencePerLevel - StartXP;
            LevelingCurve.AddKey(intLevel, m_aintExperiencePerLevel[intLevel-1]);

            if (intLevel > 1)
            {
                Debug.Log("Level " + intLevel + ": " + m_aintExperiencePerLevel[intLevel - 1] + ", " + "Difference of " + (m_aintExperiencePerLevel[intLevel - 1] - m_aintExperiencePerLevel[intLevel - 2]));
            }
            
        }
    }
}
