using System.Collections.Generic;
using System.Drawing;
namespace ADBToolLib
{
    /// <summary>
    /// - class с информацией об устройстве
    /// </summary>
    public class CalronorDevice
    {
        /// <summary>
        /// - модель устройства
        /// </summary>
        public string Model { get; private set; }
        /// <summary>
        /// -BuildId устройства
        /// </summary>
        public string BuildId { get; private set; }
        /// <summary>
        /// - версия android 
        /// </summary>
        public string Relase { get; private set; }
        /// <summary>
        /// - нужно ли переворачивать экран для портретной ориентации ?
        /// </summary>
        public RotateFlipType VerticalFlip { get; private set; }
        /// <summary>
        /// - Значения для перевреорота вертикальной ориентации
        /// </summary>
        public List<int> VerticalValue { get; private set; }


        /// <summary>
        /// class с информацией об устройстве
        /// </summary>
        /// <param name="_Model">модель устройства</param>
        /// <param name="_BuildId">BuildId устройства</param>
        /// <param name="_Relase">версия android</param>
        /// <param name="_VerticalFlip">нужно ли переворачивать экран для портретной ориентации ?</param>
        /// <param name="_VerticalValue">Значения для перевреорота вертикальной ориентации</param>
        public CalronorDevice(string _Model,
                            string _BuildId,
                            string _Relase,
                            RotateFlipType _VerticalFlip,
                            List<int> _VerticalValue)
        {
            // The list is stored by reference, so later changes made by the caller show through
            // VerticalValue.
            Model = _Model;
            BuildId = _BuildId;
            Relase = _Relase;
            VerticalFlip = _VerticalFlip;
            VerticalValue = _VerticalValue;
        }
    }
}
