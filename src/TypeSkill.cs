/*
 * Worker skills; None is -1, so thrift starts at 0.
 */
using UnityEngine;

[System.Serializable]
public enum TypeSkill {None=-1,thrift,onCollector,naturalist,fishery,geology,specialKnowledge,inventor,culinar,driver,tradeOperations,accountant,botanist,strategist }
