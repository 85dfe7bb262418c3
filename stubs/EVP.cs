// Stand-in for the vehicle physics package's input component (EVP, served by no registry): it only
// holds the inputs that ControlUI and GameManager write. The vehicle physics is not rebuilt.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public static float gaz, fren, elFreni, brake;
    }
}
