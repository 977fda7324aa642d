using System;
using System.Collections.Generic;

namespace BravaFen.ConfigData
{
    #region Input Types
    /// <summary>
    /// Configuration type
    /// Holds a list of control variations
    /// </summary>
    public class GSControlInputSet
    {
        #region Fields

        /// <summary>
        /// Private list of input device control codes
        /// </summary>
        private List<object> m_inputs = new List<Object>();
        /// <summary>
        /// Inputs, Triggers and CanModify are parallel: index i of each describes the same
        /// alternative, so their lengths must stay equal. The setters replace one list on its own.
        /// </summary>
        private List<float> m_triggers = new List<float>();
        private List<bool> m_canModify = new List<bool>();

        /// <summary>
        /// list of input device control codes in intialized form
        /// </summary>
        public List<Object> Inputs { get { return this.m_inputs; } set { m_inputs = value; } }

        /// <summary>
        /// list of trigger values, one per input
        /// </summary>
        public List<float> Triggers { get { return this.m_triggers; } set { m_triggers = value; } }

        /// <summary>
        /// list of flags telling whether each input can be modified
        /// </summary>
        public List<bool> CanModify { get { return this.m_canModify; } set { m_canModify = value; } }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public GSControlInputSet() { }

        /// <summary>
        /// Constructor for a number of alternatives.
        /// </summary>
        /// <param name="_maxAlternatives">Determines size of the list and array.</param>
        public GSControlInputSet(int _maxAlternatives)
        {
            // Every slot starts as null, which IsInputDefined treats as undefined, and every
            // trigger starts at 0.
            m_inputs = new List<object>(new object[_maxAlternatives]);
            m_triggers = new List<float>(new float[_maxAlternatives]);
            m_canModify = new List<bool>(new bool[_maxAlternatives]);

            // A new bool array is all false, so each slot is made editable here.
            for (int index = 0; index < _maxAlternatives; ++index) m_canModify[index] = true;
        }

        /// <summary>
        /// Collection constructor
        /// </summary>
        /// <param name="_inputSet"></param>
        public GSControlInputSet(GSControlInputSet _inputSet)
        {
            // Direct cloning
            m_inputs = new List<object>(_inputSet.m_inputs.ToArray());
            // The copies are new lists, so adding or removing in one set does not change the
            // other. The stored input objects themselves are shared.
            m_triggers = new List<float>(_inputSet.m_triggers.ToArray());
            m_canModify = new List<bool>(_inputSet.m_canModify.ToArray());
        }
        #endregion

        #region Special Methods
        /// <summary>
        /// Finds input by searching device code in list
        /// </summary>
        /// <param name="_input">control code to search for</param>
        /// <returns></returns>
        public int FindInput(object _input)
        {
            for (int index = 0; index < m_inputs.Count; ++index)
            {
                if (object.Equals(m_inputs[index], _input))
                    // Found it
                    return index;
            }

            // -1 means the input was not found in any slot.
            return -1;
        }

        /// <summary>
        /// Tests whether input is defined or not
        /// </summary>
        /// <param name="_num">Index for testing</param>
        /// <returns></returns>
        public bool IsInputDefined(int _num)
        {
            // Not enough inputs in the list
            if (m_inputs.Count <= _num) return false;

            // A null slot is an alternative that exists but has no input assigned.
            return (m_inputs[_num] != null);
        }

        /// <summary>
        /// Test if device code is a button
        /// </summary>
        /// <param name="_num"></param>
        /// <returns></returns>
        public bool IsButton(int _num)
        {
            // We have enough inputs in the list
            if (IsInputDefined(_num) && m_inputs[_num].GetType() == typeof(GSControlsConfig.eButton))
                // It's a gamepad button
                return true;

            // This is also false for an undefined slot or an index past the end. The type must
            // match exactly.
            return false;
        }

        /// <summary>
        /// Test if device code is a keyboard key
        /// </summary>
        /// <param name="_num"></param>
        /// <returns></returns>
        public bool IsKey(int _num)
        {
            // We have enough inputs in the list
            if (IsInputDefined(_num) && m_inputs[_num].GetType() == typeof(GSControlsConfig.eSBInput))
                // It's a keyboard key
                return true;

            return false;
        }

        /// <summary>
        /// Test if device code is a stick control
        /// </summary>
        /// <param name="_num"></param>
        /// <returns></returns>
        public bool IsAnalog(int _num)
        {
            // We have enough inputs in the list
            if (IsInputDefined(_num) && m_inputs[_num].GetType() == typeof(GSControlsConfig.eAnalogControl))
                // It's a stick control
                return true;

            return false;
        }

        /// <summary>
        /// Same as GetInput call but a gamepad button is returned properly casted
        /// </summary>
        /// <param name="_num"></param>
        /// <returns></returns>
        public GSControlsConfig.eButton GetInputAsButton(int _num)
        {
            if (IsButton(_num))
            {
                return (GSControlsConfig.eButton)m_inputs[_num];
            }

            // BUTTON_END is returned as a sentinel when the slot does not hold a button. Check
            // IsButton first, or compare against it.
            return GSControlsConfig.eButton.BUTTON_END;
        }

        /// <summary>
        /// Same as GetInput call but a key is properly returned casted
        /// </summary>
        /// <param name="_num"></param>
        /// <returns></returns>
        public GSControlsConfig.eSBInput GetInputAsKey(int _num)
        {
            if (IsKey(_num))
            {
                return (GSControlsConfig.eSBInput)m_inputs[_num];
            }

            // SB_KEY_END_MARKER is the same kind of sentinel for a slot that is not a key.
            return GSControlsConfig.eSBInput.SB_KEY_END_MARKER;
        }

        /// <summary>
        /// Same as GetInput call but a stick is properly returned casted
        /// </summary>
        /// <param name="_num"></param>
        /// <returns></returns>
        public GSControlsConfig.eAnalogControl GetInputAsAnalog(int _num)
        {
            if (IsAnalog(_num))
            {
                return (GSControlsConfig.eAnalogControl)m_inputs[_num];
            }

            // ANALOGCONTROL_END is the sentinel for a slot that is not a stick.
            return GSControlsConfig.eAnalogControl.ANALOGCONTROL_END;
        }

        /// <summary>
        /// Gets a string representing the input at some index.
        /// </summary>
        /// <param name="_num">Index of input.</param>
        /// <returns></returns>
        public string GetInputString(int _num)
        {
            if(IsInputDefined(_num))
            {
                // The trigger is read from the same index, which relies on the lists being
                // parallel.
                return GSInputConverter.GetInputString(m_inputs[_num], m_triggers[_num]);
            }
            // null for an undefined or out-of-range slot.
            return null;
        }

        /// <summary>
        /// Duplicates this input set
        /// </summary>
        /// <returns></returns>
        public GSControlInputSet Duplicate()
        {
            GSControlInputSet duplicate = new GSControlInputSet(this);
            return duplicate;
        }


        /// <summary>
        /// Clears lists
        /// </summary>
        public void Clear()
        {
            // All three lists are cleared together so that their lengths stay equal.
            m_inputs.Clear();
            m_triggers.Clear();
            m_canModify.Clear();
        }

        /// <summary>
        /// Adds alternatives to this input set. Data is not initialized
        /// </summary>
        /// <param name="_num">Arrrays grow by this length.</param>
        /// <param name="_editable">Whether or not editable</param>
        public void AddUninitializedAlternatives(int _num, bool _editable)
        {
            // New slots are appended after the existing ones, so existing indexes do not change.
            // For example, a set of 2 plus AddUninitializedAlternatives(3, false) gives 5 slots,
            // with 2 to 4 null and not editable.
            m_inputs.AddRange(new object[_num]);
            m_triggers.AddRange(new float[_num]);
            bool[] tempModifyArray = new bool[_num];
            // The flags are filled explicitly because a new bool array is all false.
            for (int i = 0; i < _num; i++) { tempModifyArray[i] = _editable; }
            m_canModify.AddRange(tempModifyArray);
        }
        #endregion
    }

    #endregion
}
