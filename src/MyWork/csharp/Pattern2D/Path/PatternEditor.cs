/*
 * Inspector-only settings beside a Pattern reference; it has no methods.
 */
using UnityEngine;

public class PatternEditor : MonoBehaviour
{
	public Pattern m_Pattern;

    public bool batchCreating = false;

	public string wayPoint_preName = "Point";
}
