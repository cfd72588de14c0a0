using _3S.ElreVia.Core.Components;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Constants that are used for function calls here
    /// </summary>
    [ReleasedClass]
    public sealed class TableComplexElementCallConstants
    {
        /// <summary>
        /// Call constant for initializing
        /// </summary>
        public const int INITIALIZE = 0;
        /// <summary>
        /// Call constant for updating
        /// </summary>
        public const int UPDATE = 1;
        /// <summary>
        /// Call constant for handling input
        /// </summary>
        public const int HANDLE_INPUT = 2;
        /// <summary>
        /// Call constant for registering elements
        /// </summary>
        public const int REGISTER = 3;

        /// <summary>
        /// Private constructor to not let other classes instantiate this class
        /// </summary>
        private TableComplexElementCallConstants()
        {
        }

        /// <summary>
        /// When this constant is passed on HANDLE_INPUT from the managed element, no certain
        /// execution was set specific in workspace
        /// </summary>
        public const int EXECUTE_UNDEFINED = 0;

        /// <summary>
        /// The constants EXECUTE_DIALOGCLOSED, EXECUTE_MOUSECLICK, EXECUTE_MOUSEDOWN..., EXECUTE_TAB
        /// are corresponding to the constants (eInputActionType e.g. MOUSECLICK) defined in GenericObjectLibrary.h.
        /// When one of these constants is passed on HANDLE_INPUT from the managed object, the specified
        /// execution was set specific in workspace
        /// </summary>
        public const int EXECUTE_DIALOGCLOSED = 1;
        /// <summary>
        /// see <see cref="EXECUTE_DIALOGCLOSED"/>
        /// </summary>
        public const int EXECUTE_MOUSECLICK = 2;
        /// <summary>
        /// see <see cref="EXECUTE_DIALOGCLOSED"/>
        /// </summary>
        public const int EXECUTE_MOUSEDOWN = 3;
        /// <summary>
        /// see <see cref="EXECUTE_DIALOGCLOSED"/>
        /// </summary>
        public const int EXECUTE_MOUSEENTER = 4;
        /// <summary>
        /// see <see cref="EXECUTE_DIALOGCLOSED"/>
        /// </summary>
        public const int EXECUTE_MOUSELEAVE = 5;
        /// <summary>
        /// see <see cref="EXECUTE_DIALOGCLOSED"/>
        /// </summary>
        public const int EXECUTE_MOUSEMOVE = 6;
        /// <summary>
        /// see <see cref="EXECUTE_DIALOGCLOSED"/>
        /// </summary>
        public const int EXECUTE_MOUSEUP = 7;
    }

    /// <summary>
    /// Constants that are used for function calls here (2)
    /// </summary>
    [ReleasedClass]
    public sealed class TableComplexElementCallConstants2
    {
        /// <summary>
        /// Call constant for updating dynamic
        /// </summary>
        public const int UPDATE_DYNAMIC = 7;
        /// <summary>
        /// Call constant for adding rectangles
        /// </summary>
        public const int ADD_RECTANGLES = 8;
        /// <summary>
        /// Call constant for updating cell data
        /// </summary>
        public const int UPDATE_CELL_DATA = 9;

        /// <summary>
        /// Private constructor to not let other classes instantiate this class
        /// </summary>
        private TableComplexElementCallConstants2()
        {
        }
    }

    /// <summary>
    /// Constants that are used for function calls here (3)
    /// </summary>
    [ReleasedClass]
    public sealed class TableComplexElementCallConstants3
    {
        /// <summary>
        /// Call constant for updating overlay mouse down count
        /// </summary>
        public const int OVERLAY_UPDATE_MOUSE_DOWN_COUNT = 10;
        /// <summary>
        /// Call constant for updating overlay mouse down cells
        /// </summary>
        public const int OVERLAY_UPDATE_MOUSE_DOWN_RECTS = 11;
        /// <summary>
        /// Call constant for updating header cell data
        /// </summary>
        public const int UPDATE_HEADER_CELL_DATA = 12;

        /// <summary>
        /// Private constructor to not let other classes instantiate this class
        /// </summary>
        private TableComplexElementCallConstants3()
        {
        }
    }
}
