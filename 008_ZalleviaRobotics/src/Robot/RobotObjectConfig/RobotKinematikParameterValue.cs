using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.AxisGroupObject;
using System;

namespace Zallevia.Robotics.Robot.RobotObjectConfig {

    /// <summary>
    /// Robot kinematic parameter value base class.
    /// </summary>
    [TypeGuid( "{E5D7DC0D-798C-4BCC-B863-D36E487857A5}" )]
    [StorageVersion( "0.0.0.1" )]
    public class RobotKinematikParameterValue : GenericObject2, IParameterValue {

        /// <summary>
        /// Initializes an empty instance of the RobotKinematicsParameterValue class.
        /// </summary>
        public RobotKinematikParameterValue() : this( String.Empty, 0, String.Empty ) { }

        /// <summary>
        /// Initializes an instance of the RobotKinematicsParameterValue class.
        /// </summary> 
        /// <param name="name">The name of the parameter.</param>
        /// <param name="id">The ID of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public RobotKinematikParameterValue( string name, uint id, string value ) {
            _name = name;
            _id = id;
            _value = value;
        }

        /// <summary>
        /// Parameter name.
        /// </summary>
        [DefaultSerialization( "Name" )]
        [StorageVersion( "0.0.0.1" )]
        [DefaultDuplication( DuplicationMethod.ByValue )]
        private readonly string _name;

        /// <summary>
        /// Parameter ID.
        /// </summary>
        [DefaultSerialization( "Id" )]
        [StorageVersion( "0.0.0.1" )]
        [DefaultDuplication( DuplicationMethod.ByValue )]
        private readonly uint _id;

        /// <summary>
        /// Parameter value.
        /// </summary>
        [DefaultSerialization( "Value" )]
        [StorageVersion( "0.0.0.1" )]
        [DefaultDuplication( DuplicationMethod.ByValue )]
        private string _value;


        /// <summary>
        /// Name of the parameter.
        /// </summary>
        public string Name => this._name;

        /// <summary>
        /// ID of the parameter.
        /// </summary>
        public uint Id => this._id;

        /// <summary>
        /// Value of the parameter.
        /// </summary>
        public string Value { get => this._value; set => this._value = value; }

    }
}
