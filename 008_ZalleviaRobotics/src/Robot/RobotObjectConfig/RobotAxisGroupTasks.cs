/*
 * Holds the name of the planning task for an axis group as a persisted, read-only string exposed
 * through PlanningTaskName. The serialization and duplication attributes on the field let the
 * framework store and copy it.
 */
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;

namespace Zallevia.Robotics.Robot.RobotObjectConfig {

    [TypeGuid("{6B558166-C29B-4678-AF0D-F2297A49B2DB}")]
    [StorageVersion("0.0.0.1")]
    public class RobotAxisGroupTasks : GenericObject2, IAxisGroupTasks {

        public RobotAxisGroupTasks() {
            // The parameterless constructor sets an empty string rather than null, matching the
            // stored default of "".
            this._planningTaskName = String.Empty;
        }
        public RobotAxisGroupTasks( String stPlanningTaskName ) {
            // Only null is rejected; an empty name is still accepted through this constructor.
            if (stPlanningTaskName == null) {
                throw new ArgumentNullException( nameof( stPlanningTaskName ) );
            }
            this._planningTaskName = stPlanningTaskName;
        }

        /// <summary>
        /// The name of the POU that contains the planning program (can be referred to corresponding implementation property in object viewer).
        /// </summary>
        [DefaultSerialization( nameof( PlanningTaskName ) )]
        [StorageVersion( "0.0.0.1" )]
        [DefaultDuplication(DuplicationMethod.Copy)]
        [StorageDefaultValue( "" )]
        private readonly String _planningTaskName;

        public String PlanningTaskName => this._planningTaskName;
    }
}
