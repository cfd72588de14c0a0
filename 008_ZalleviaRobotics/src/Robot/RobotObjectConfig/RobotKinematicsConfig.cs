using System;
using System.Collections.Generic;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.Robot.RobotObjectConfig {

    [TypeGuid( "{8EE57877-1150-498C-B5C7-6D137A772D1C}" )]
    [StorageVersion( "0.0.0.1" )]
    public class RobotKinematicsConfig : GenericObject2, IKinematicsConfig {

        /// <summary>
        /// Initializes an empty instance of this class.
        /// </summary>
        public RobotKinematicsConfig() {
            _fbName = String.Empty;
            _parameterValues = new List<IParameterValue>();
            _axisMapping = new List<string>();
        }

        /// <summary>
        /// The name of the functionblock to be used as the kinematic. In case of an external device, the name has to be
        /// prefixed with the device's identification string (e.g.\"&lt;firmware&gt;/&lt;FB_Name&gt;\" ). In case of a
        /// local PLC functionblock it represents the instance name of the functionblock.
        /// </summary>
        [DefaultSerialization( nameof( FBName ) )]
        [StorageVersion( "0.0.0.1" )]
        [DefaultDuplication( DuplicationMethod.ByValue )]
        private readonly string _fbName;

        public string FBName => this._fbName;


        /// <summary>
        /// Initializes an instance of this class with an explicit kinematics function block name.
        /// </summary>
        /// <param name="fbName">See <see cref="RobotKinematicsConfig.FBName"/></param>
        public RobotKinematicsConfig( string fbName ) : this() {
            if ( fbName == null ) {
                throw new ArgumentNullException( nameof( fbName ) );
            }
            if ( String.IsNullOrEmpty( fbName ) ) {
                throw new ArgumentException( nameof( fbName ) );
            }
            this._fbName = fbName;
        }

        /// <summary>
        /// Collection of signal parameters of type <see cref="IParameterValue"/> to be written to the kinematic's SETUP
        /// parameters as part of the upload operation.
        /// </summary>
        public IList<IParameterValue> ParameterValues => this._parameterValues;

        [DefaultSerialization( nameof( ParameterValues ) )]
        [StorageVersion( "0.0.0.1" )]
        [DefaultDuplication( DuplicationMethod.Copy )]
        private readonly List<IParameterValue> _parameterValues;


        public IList<string> AxisMapping => this._axisMapping;

        [DefaultSerialization( nameof( AxisMapping ) )]
        [StorageVersion( "0.0.0.1" )]
        [DefaultDuplication( DuplicationMethod.Copy )]
        private readonly List<string> _axisMapping;

        /// <summary>
        /// Creates a new RobotKinematicsParameterValue with the given parameter <paramref name="stName"/>,
        /// <paramref name="id"/> and <paramref name="stValue"/>.
        /// </summary>
        /// <param name="stName">The name of the parameter.</param>
        /// <param name="id">The ID of the parameter.</param>
        /// <param name="stValue">The value of the parameter.</param>
        /// <returns>The new RobotKinematicsParameterValue.</returns>
        /// <exception cref="ArgumentException">thrown when <paramref name="stName"/> is null or empty
        /// or <paramref name="stValue"/> is null.</exception>
        public IParameterValue CreateParameterValue( string stName, uint id, string stValue ) {
            if (String.IsNullOrEmpty( stName ) || stValue == null)
                throw new ArgumentException();
            var pv = new RobotKinematikParameterValue( stName, id, stValue );
            return pv;
        }
    }
}
