// Stand-in for the CDR sensor acquisition control (CDRXray.dll, COM library CDRXrayLib).
// No sensor is attached here: Initialize opens a simulated sensor that, with auto-acquire on, is
// exposed a few status polls after it is ready and then holds a generated 12-bit picture.
using System;

namespace CDRXrayLib
{
    public class AcquireCtrlClass
    {
        // Status codes returned by GetImageStatus (the same numbers as LanveZa's Define.cdrErr_*).
        public const int cdrErr_Error_No_Sensor = 2;
        public const int cdrErr_Image_Available = 6;
        public const int cdrErr_Sensor_Init_Busy = 7;
        public const int cdrErr_Waiting_For_Image = 8;
        public const int cdrErr_Reading_Sensor_Busy = 9;

        private const string SimulatedSensorId = "CDR00000001";

        // Status polls spent waiting before the simulated exposure.
        private const int ExposeAfterPolls = 4;

        private string _sensorId = "";
        private int _polls;
        private int _status = cdrErr_Error_No_Sensor;

        public bool AutoAcquire { get; set; }
        public bool TwelveBitAcquisition { get; set; }

        /// <summary>
        /// Empty until Initialize has opened the sensor.
        /// </summary>
        public string SensorID
        {
            get { return _sensorId; }
        }

        public bool Initialize()
        {
            _sensorId = SimulatedSensorId;
            _status = cdrErr_Sensor_Init_Busy;
            _polls = 0;
            return true;
        }

        public bool Uninitialize()
        {
            _sensorId = "";
            _status = cdrErr_Error_No_Sensor;
            return true;
        }

        public void ShowPropertiesDialog()
        {
            System.Windows.Forms.MessageBox.Show(string.Format("Sensor: {0}\nAuto acquire: {1}\n12-bit: {2}",
                _sensorId, AutoAcquire, TwelveBitAcquisition), "CDR Properties");
        }

        /// <summary>
        /// Each poll moves the sensor on: busy, waiting, (exposed) reading, image available. The
        /// image stays available until AcquireImage takes it.
        /// </summary>
        public int GetImageStatus()
        {
            switch (_status)
            {
                case cdrErr_Sensor_Init_Busy:
                    _status = cdrErr_Waiting_For_Image;
                    _polls = 0;
                    return cdrErr_Sensor_Init_Busy;
                case cdrErr_Waiting_For_Image:
                    if (AutoAcquire && ++_polls > ExposeAfterPolls)
                    {
                        _status = cdrErr_Reading_Sensor_Busy;
                    }
                    return cdrErr_Waiting_For_Image;
                case cdrErr_Reading_Sensor_Busy:
                    _status = cdrErr_Image_Available;
                    return cdrErr_Reading_Sensor_Busy;
            }
            return _status;
        }

        /// <summary>
        /// Hands the available image to the given unassigned image and re-arms the sensor.
        /// </summary>
        public void AcquireImage(CDRDATALib.ICDRImage image, CDRDATALib.CDRViewSetItem viewSetItem)
        {
            if (_status != cdrErr_Image_Available)
            {
                throw new InvalidOperationException("No image available.");
            }
            ((CDRDATALib.CDRImageClass)image).Expose(TwelveBitAcquisition ? 12 : 8);
            _status = cdrErr_Waiting_For_Image;
            _polls = 0;
        }
    }
}
