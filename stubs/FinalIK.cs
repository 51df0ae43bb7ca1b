// Stand-in for FinalIK's CCD solver (RootMotion.FinalIK): it keeps its target; no bones are solved.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class IKSolverCCD
    {
        public Transform target;
    }

    public class CCDIK : MonoBehaviour
    {
        public IKSolverCCD solver = new IKSolverCCD();
    }
}
