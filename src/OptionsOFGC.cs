/*
 * Adds nothing to OptionsOpenFeint and reuses its two texts and font refresh.
 */
using UnityEngine;

public class OptionsOFGC : OptionsOpenFeint
{
}
