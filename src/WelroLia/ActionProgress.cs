/*
 * Plain data holder pairing an action index and Guid with two percentage values.
 */
using System;

namespace WelroLia
{
    public class ActionProgress
    {
        public int ActionIdIndex;
        public Guid Id;
        public int ActionPercent;
        public int PercentComplete;
    }
}
