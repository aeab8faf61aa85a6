/*
 * Drives a machine's movable parts each frame, taking joystick axes through
 * CnInputManager.GetAxis. VehicleController holds inspector-configured lists of part descriptors
 * and, in Update, calls each one's update in a fixed order: rotating arms, pistons, look-at parts,
 * spinning blades, then sliding parts. The descriptors share state through two static dictionaries
 * on VehicleController. MovingPart records in movingPartStates which end of its range it last
 * snapped to, and MovingPartInSpace moves only while its entry in conditions holds the required
 * state. An empty input axis name turns a part's input off.
 */
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using DG.Tweening;
using System;

/// <summary>
/// A part that slides along one local axis while its input axis is pushed past 0.7 either way. It
/// moves at speed units per second regardless of how far the stick is pushed, and is then clamped
/// between minPos and maxPos on that axis.
/// </summary>
[Serializable]
public class MovingPartInSpace
{
    [Header("Condition")]
    public Condition condition;

    [Header("Settings")]
    public string name;
    public Transform part;
    public Vector3 minPos;
    public Vector3 maxPos;
    public float speed;
    public enum Axis
    {
        xAxis,
        yAxis,
        zAxis
    }
    public Axis moveBy;

    [Header("Input options")]
    public string InputAxesName;
    /// <summary>
    /// axisValue and temp are scratch values reused each frame; temp holds the position being
    /// clamped.
    /// </summary>
    private float axisValue;
    Vector3 temp;

    public void UpdatePart()
    {
        // An empty axis name turns this part off before any input is read.
        if (InputAxesName == string.Empty)
        {
            return;
        }
        // && binds tighter than ||, so the part moves when its condition key exists in conditions
        // with the wanted state, or when there is no condition or its key is empty. For example,
        // condition "A" with state true moves only while conditions["A"] is true, and a missing
        // key blocks it.
        if (condition != null && VehicleController.conditions.ContainsKey(condition.condition) && VehicleController.conditions[condition.condition] == condition.state || (condition == null || condition.condition == string.Empty))
        {
            axisValue = CnInputManager.GetAxis(InputAxesName);
            // Dead zone: readings from -0.7 to 0.7 inclusive leave the part still.
            if (axisValue > 0.7f || axisValue < -0.7f)
            {
                if (axisValue < 0)
                {
                    // Distance per frame is speed times deltaTime; for example, speed 2 at 50
                    // frames per second moves 0.04 units.
                    float dist = speed * Time.deltaTime;
                    switch (moveBy)
                    {
                        case Axis.xAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x - dist, part.transform.localPosition.y, part.transform.localPosition.z);
                            break;
                        case Axis.yAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y - dist, part.transform.localPosition.z);
                            break;
                        case Axis.zAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y, part.transform.localPosition.z - dist);
                            break;
                        default:
                            break;
                    }
                    // Clamping right after the move in the same frame means any overshoot past a
                    // limit is pulled back before the frame is drawn.
                    FixPosition(part.transform.localPosition, minPos, maxPos, moveBy, part.transform);

                }
                else if (axisValue > 0)
                {
                    float dist = speed * Time.deltaTime;
                    switch (moveBy)
                    {
                        case Axis.xAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x + dist, part.transform.localPosition.y, part.transform.localPosition.z);
                            break;
                        case Axis.yAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y + dist, part.transform.localPosition.z);
                            break;
                        case Axis.zAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y, part.transform.localPosition.z + dist);
                            break;
                        default:
                            break;
                    }
                    FixPosition(part.transform.localPosition, minPos, maxPos, moveBy, part.transform);
                }
            }
        }
    }

    /// <summary>
    /// Clamps only the moveBy component of the position to that component of minPos and maxPos; the
    /// other components of the limits are ignored, and the transform is written only when the value
    /// is out of range. Both checks use the unclamped value, so with min 5 and max 3 a position of
    /// 4 is first set to 5 and then to 3.
    /// </summary>
    void FixPosition(Vector3 currentPos, Vector3 minPos, Vector3 maxPos, Axis axis, Transform part)
    {
        temp.x = currentPos.x;
        temp.y = currentPos.y;
        temp.z = currentPos.z;

        switch (axis)
        {
            case Axis.xAxis:
                if (currentPos.x < minPos.x)
                {
                    temp.x = minPos.x;
                    part.localPosition = temp;
                }
                if (currentPos.x > maxPos.x)
                {
                    temp.x = maxPos.x;
                    part.localPosition = temp;
                }
                break;
            case Axis.yAxis:
                if (currentPos.y < minPos.y)
                {
                    temp.y = minPos.y;
                    part.localPosition = temp;
                }
                if (currentPos.y > maxPos.y)
                {
                    temp.y = maxPos.y;
                    part.localPosition = temp;
                }
                break;
            case Axis.zAxis:
                if (currentPos.z < minPos.z)
                {
                    temp.z = minPos.z;
                    part.localPosition = temp;
                }
                if (currentPos.z > maxPos.z)
                {
                    temp.z = maxPos.z;
                    part.localPosition = temp;
                }
                break;
            default:
                break;
        }
    }

}

/// <summary>
/// Names a key in VehicleController.conditions and the value it must have for a MovingPartInSpace
/// to move.
/// </summary>
[Serializable]
public class Condition
{
    public string condition;
    public bool state;
}
/// <summary>
/// A part rotated about one local axis by its input axis at speedAngle degrees per second, scaled
/// by how far the stick is pushed. When isLimited, it snaps to minAngle or maxAngle once within
/// limitCondition degrees of that end, and records the end reached in movingPartStates under
/// PartName.
/// </summary>
[Serializable]
public class MovingPart
{
    [Header("Part Options")]
    public Transform part;
    public float speedAngle;

    public enum axisOfRotation
    {
        axis_x,
        axis_y,
        axis_z
    }

    public axisOfRotation current_axis;

    [Header("Limit options")]
    public bool isLimited;
    public float minAngle;
    public float maxAngle;
    /// <summary>
    /// Width in degrees, on each side of minAngle and maxAngle, of the window in which the part
    /// snaps to that limit instead of rotating.
    /// </summary>
    public float limitCondition;

    [Header("Input options")]
    public string InputAxesName;

    [Header("Action options")]
    public string PartName;
    private float axisValue;

    public void UpdatePart()
    {
        if (InputAxesName == string.Empty) {
            return;
        }
        // The dead zone here is 0.5 and inclusive at its edges: readings of 0.5 and -0.5 already
        // move the part.
        axisValue = CnInputManager.GetAxis(InputAxesName);
        float angleMin = 0;
        float angleMax = 0;
        float precise = 0.5f;
        if (axisValue != 0f)
        {
            if (axisValue >= precise || axisValue <= -precise)
            {
                switch (current_axis)
                {
                    case axisOfRotation.axis_x:
                        // Mathf.DeltaAngle gives the signed shortest difference in -180..180, so
                        // wrap-around is handled: current 350 and maxAngle 10 give 20. With
                        // limitCondition 5 the part keeps rotating until that difference drops
                        // below 5, then snaps to 10.
                        angleMin = Mathf.DeltaAngle(part.localRotation.eulerAngles.x, minAngle);
                        angleMax = Mathf.DeltaAngle(part.localRotation.eulerAngles.x, maxAngle);
                        // Pushing toward a limit inside its window snaps instead of rotating, so
                        // the part stops there; pushing the other way fails this test and falls
                        // through to Rotate, which moves it back out.
                        if (axisValue > 0 && isLimited == true && angleMax < limitCondition && angleMax > -limitCondition)
                        {
                            // The snap and the state write happen only while the angle still
                            // differs from the limit.
                            if (part.localEulerAngles.x != maxAngle)
                            {
                                part.localEulerAngles = new Vector3(maxAngle, part.localRotation.eulerAngles.y, part.localRotation.eulerAngles.z);
                                if (!PartName.Equals(string.Empty))
                                {
                                    // Indexer assignment adds the key if it is missing, so
                                    // movingPartStates needs no setup; true marks the max end and
                                    // false the min end.
                                    VehicleController.movingPartStates[PartName] = true;
                                }
                            }

                        }
                        else if (axisValue < 0 && isLimited == true && angleMin < limitCondition && angleMin > -limitCondition)
                        {
                            if (part.localEulerAngles.x != minAngle)
                            {
                                part.localEulerAngles = new Vector3(minAngle, part.localRotation.eulerAngles.y, part.localRotation.eulerAngles.z);
                                if (!PartName.Equals(string.Empty))
                                {
                                    VehicleController.movingPartStates[PartName] = false;
                                }

                            }
                        }
                        else if (axisValue != 0)
                        {
                            // Rotate works in local space by default, and the angle scales with
                            // the stick value; for example, speedAngle 90, axis 0.8 and deltaTime
                            // 0.02 give 1.44 degrees.
                            part.Rotate(new Vector3(1, 0, 0), speedAngle * axisValue * Time.deltaTime);
                        }
                        break;
                    case axisOfRotation.axis_y:
                        angleMin = Mathf.DeltaAngle(part.localRotation.eulerAngles.y, minAngle);
                        angleMax = Mathf.DeltaAngle(part.localRotation.eulerAngles.y, maxAngle);
                        if (axisValue > 0 && isLimited == true && angleMax < limitCondition && angleMax > -limitCondition)
                        {
                            if (part.localEulerAngles.y != maxAngle)
                            {
                                part.localEulerAngles = new Vector3(part.localRotation.eulerAngles.x, maxAngle, part.localRotation.eulerAngles.z);
                                if (!PartName.Equals(string.Empty))
                                {
                                    VehicleController.movingPartStates[PartName] = true;
                                }
                            }

                        }
                        else if (axisValue < 0 && isLimited == true && angleMin < limitCondition && angleMin > -limitCondition)
                        {
                            if (part.localEulerAngles.y != minAngle)
                            {
                                part.localEulerAngles = new Vector3(part.localRotation.eulerAngles.x, minAngle, part.localRotation.eulerAngles.z);
                                if (!PartName.Equals(string.Empty))
                                {
                                    VehicleController.movingPartStates[PartName] = false;
                                }

                            }

                        }
                        else
                        {
                            part.Rotate(new Vector3(0, 1, 0), speedAngle * axisValue * Time.deltaTime);
                        }
                        break;
                    case axisOfRotation.axis_z:
                        // Logs every frame this axis is driven.
                        Debug.Log($"AT START [{part.name}] xyz: {part.localRotation.eulerAngles}");
                        if (part.localRotation.eulerAngles.z == 0)
                        {
                            angleMin = Mathf.DeltaAngle(part.localRotation.eulerAngles.y, minAngle);
                            angleMax = Mathf.DeltaAngle(part.localRotation.eulerAngles.y, maxAngle);
                            if (axisValue > 0 && isLimited == true && angleMax < limitCondition && angleMax > -limitCondition)
                            {

                                if (part.localEulerAngles.y != maxAngle)
                                {
                                    part.localEulerAngles = new Vector3(part.localRotation.eulerAngles.x, maxAngle, part.localRotation.eulerAngles.z);
                                    if (!PartName.Equals(string.Empty))
                                    {
                                        VehicleController.movingPartStates[PartName] = true;
                                    }
                                }

                            }
                            else if (axisValue < 0 && isLimited == true && angleMin < limitCondition && angleMin > -limitCondition)
                            {
                                if (part.localEulerAngles.y != minAngle)
                                {
                                    part.localEulerAngles = new Vector3(part.localRotation.eulerAngles.x, minAngle, part.localRotation.eulerAngles.z);
                                    if (!PartName.Equals(string.Empty))
                                    {
                                        VehicleController.movingPartStates[PartName] = false;
                                    }
                                }

                            }

                            else
                            {
                                Debug.Log("ROTATE: " + part.localRotation.eulerAngles.y);
                                part.Rotate(new Vector3(0, 0, 1), speedAngle * axisValue * Time.deltaTime);
                            }
                        }
                        else
                        {
                            angleMin = Mathf.DeltaAngle(part.localRotation.eulerAngles.z, minAngle);
                            angleMax = Mathf.DeltaAngle(part.localRotation.eulerAngles.z, maxAngle);
                            if (axisValue > 0 && isLimited == true && angleMax < limitCondition && angleMax > -limitCondition)
                            {

                                if (part.localEulerAngles.z != maxAngle)
                                {
                                    part.localEulerAngles = new Vector3(part.localRotation.eulerAngles.x, part.localRotation.eulerAngles.y, maxAngle);
                                    if (!PartName.Equals(string.Empty))
                                    {
                                        VehicleController.movingPartStates[PartName] = true;
                                    }
                                }

                            }
                            else if (axisValue < 0 && isLimited == true && angleMin < limitCondition && angleMin > -limitCondition)
                            {
                                if (part.localEulerAngles.z != minAngle)
                                {
                                    part.localEulerAngles = new Vector3(part.localRotation.eulerAngles.x, part.localRotation.eulerAngles.y, minAngle);
                                    if (!PartName.Equals(string.Empty))
                                    {
                                        VehicleController.movingPartStates[PartName] = false;
                                    }
                                }

                            }

                            else
                            {
                                Debug.Log("ROTATE: " + part.localRotation.eulerAngles.z);
                                part.Rotate(new Vector3(0, 0, 1), speedAngle * axisValue * Time.deltaTime);
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
        }
    }
}

/// <summary>
/// Keeps a piston body aimed at pos2 and, when updatePistonSize is set, stretched between pos1 and
/// pos2; its ActivePistonPart lines are redrawn in the same update.
/// </summary>
[Serializable]
public class Piston
{
    public string pistonName;
    public Transform part;
    public Transform pos1;
    public Transform pos2;
    public bool updatePistonSize;
    public MovingPart.axisOfRotation axisToRotate;
    public List<ActivePistonPart> activePistonParts;

    /// <summary>
    /// Called once from VehicleController.Start so the piston faces pos2 before the first frame.
    /// </summary>
    public void Init()
    {
        part.LookAt(pos2);
    }

    public void UpdatePiston()
    {
        // All three transforms are required; a missing one logs an error every frame and skips the
        // update.
        if (part && pos1 && pos2)
        {
            LineRenderer line = part.GetComponent<LineRenderer>();

            if (updatePistonSize)
            {
                // The local x scale is set to the world distance and the body is centred between
                // the ends, so ends at (0,0,0) and (0,4,0) give x scale 4 at (0,2,0). The scale
                // equals the length only for a mesh one unit long on local x.
                float length = (pos1.position - pos2.position).magnitude;
                part.localScale = new Vector3(length, part.localScale.y, part.localScale.z);
                part.position = (pos1.position + pos2.position) / 2;
            }

            // Each axis value makes the same LookAt call, so axisToRotate changes the outcome only
            // for a value outside the enum, which skips aiming.
            switch (axisToRotate)
            {
                case MovingPart.axisOfRotation.axis_x:
                    part.LookAt(pos2);
                    break;
                case MovingPart.axisOfRotation.axis_y:
                    part.LookAt(pos2);
                    break;
                case MovingPart.axisOfRotation.axis_z:
                    part.LookAt(pos2);
                    break;
                default:
                    break;
            }

            if (activePistonParts.Count > 0)
            {
                foreach (ActivePistonPart item in activePistonParts)
                {
                    item.UpdatePart();
                }
            }
        }
        else
        {
            Debug.LogError(pistonName + " not setuped correctly!!!");
        }
    }
}

/// <summary>
/// Draws a two-point LineRenderer between the world positions of pos1 and pos2, doing nothing until
/// all three references are set.
/// </summary>
[Serializable]
public class ActivePistonPart
{
    public LineRenderer line;
    public Transform pos1;
    public Transform pos2;

    public void UpdatePart()
    {
        if (line && pos1 && pos2)
        {
            Vector3[] pos = new Vector3[2];
            pos[0] = pos1.position;
            pos[1] = pos2.position;
            line.SetPositions(pos);
        }
    }
}
/// <summary>
/// Moves objectToLook so it shares the part's coordinate on each copy_pos axis, then turns the part
/// to face it. For example, with only copy_pos_y set, the target is brought to the part's height so
/// the part looks level. fixedRotation then overwrites one angle with rotation.
/// </summary>
[Serializable]
public class PartAlwaysLookOneDirection
{
    public Transform part;
    public Transform objectToLook;
    public bool copy_pos_x;
    public bool copy_pos_y;
    public bool copy_pos_z;
    [Header("Fixed rotation")]
    public bool fixedRotation;
    [Range(0, 360)]
    public float rotation;
    public MovingPart.axisOfRotation axis;

    public void UpdatePart()
    {
        float x;
        float y;
        float z = 0;
        if (copy_pos_x)
        {
            x = part.position.x;
        }
        else
        {
            x = objectToLook.position.x;
        }
        if (copy_pos_y)
        {
            y = part.position.y;
        }
        else
        {
            y = objectToLook.position.y;
        }
        if (copy_pos_z)
        {
            z = part.position.z;
        }
        else
        {
            z = objectToLook.position.z;
        }
        // The target's transform itself is moved, so any other code using objectToLook sees the
        // changed position.
        objectToLook.position = new Vector3(x, y, z);
        part.LookAt(objectToLook);
        if (fixedRotation)
        {
            // x and y are set as world euler angles, z as a local one.
            switch (axis)
            {
                case MovingPart.axisOfRotation.axis_x:
                    part.eulerAngles = new Vector3(rotation, part.eulerAngles.y, part.eulerAngles.z);
                    break;
                case MovingPart.axisOfRotation.axis_y:
                    part.eulerAngles = new Vector3(part.eulerAngles.x, rotation, part.eulerAngles.z);
                    break;
                case MovingPart.axisOfRotation.axis_z:
                    Debug.Log(part.localEulerAngles);
                    part.localEulerAngles = new Vector3(part.localEulerAngles.x, part.localEulerAngles.y, rotation);
                    break;
                default:
                    break;
            }
        }
    }
}

/// <summary>
/// A blade spun about a local axis by speed degrees on every UpdateBlade call while isRotating is
/// on; the counter-clockwise choice uses the negated axis vector.
/// </summary>
[Serializable]
public class RotatingPart
{
    public string bladeName;
    [Header("Blade options")]
    public Transform part;
    public enum Direction
    {
        ClockWise,
        CounterClockWise
    }
    public Direction turnDirection;
    public MovingPart.axisOfRotation axisOfRotation;
    /// <summary>
    /// Degrees per frame: UpdateBlade does not scale by deltaTime, so the spin rate follows the
    /// frame rate.
    /// </summary>
    public float speed;

    [Header("Blade logic")]
    public bool isRotating;
    public Transform bladeParent;

    public void UpdateBlade()
    {
        if (isRotating)
        {
            switch (axisOfRotation)
            {
                case MovingPart.axisOfRotation.axis_x:
                    if (turnDirection == Direction.ClockWise)
                    {
                        part.Rotate(Vector3.right, speed);
                    }
                    else
                    {
                        part.Rotate(Vector3.left, speed);
                    }
                    break;
                case MovingPart.axisOfRotation.axis_y:
                    if (turnDirection == Direction.ClockWise)
                    {
                        part.Rotate(Vector3.up, speed);
                    }
                    else
                    {
                        part.Rotate(Vector3.down, speed);
                    }
                    break;
                case MovingPart.axisOfRotation.axis_z:
                    if (turnDirection == Direction.ClockWise)
                    {
                        part.Rotate(Vector3.forward, speed);
                    }
                    else
                    {
                        part.Rotate(Vector3.back, speed);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public void TurnOnBlade()
    {
        isRotating = true;

    }
    public void TurnOffBlade ()
    {
        isRotating = false;
    }
}
public class VehicleController : MonoBehaviour
{
    [Header("Joi Settings")]
    public bool isLeftJoiAxisHorizontal;
    public bool isLeftJoiAxisVertical;
    public bool isRightJoiAxisHorizontal;
    public bool isRightJoiAxisVertical;

    [Header("Other Settings")]
    public List<MovingPart> parts;
    public List<Piston> pistons;
    public List<PartAlwaysLookOneDirection> oneDirectionParts;
    public List<RotatingPart> blades;
    public List<MovingPartInSpace> movingParts;
    public Transform hookedTreePosition;
    /// <summary>
    /// Both dictionaries are static, so every VehicleController and every part descriptor shares
    /// one copy. This class only reads conditions and never clears either dictionary.
    /// </summary>
    public static Dictionary<string, bool> conditions = new Dictionary<string, bool>();
    public static Dictionary<string, bool> movingPartStates = new Dictionary<string, bool>();

    /// <summary>
    /// Logs an error for an empty parts list but carries on. Each MovingPart is updated once so
    /// limits apply from the first frame, and pistons are aimed at pos2.
    /// </summary>
    void Start()
    {
        if (parts.Count == 0)
        {
            Debug.LogError("You fogot set up Moving parts!!");
        }
        foreach (MovingPart item in parts)
        {
            item.UpdatePart();
        }
        if (pistons.Count != 0)
        {
            foreach (Piston item in pistons)
            {
                item.Init();
            }
        }
    }

    private void Update()
    {
        // Runs from Update, so part movement uses frame time rather than physics steps.
        Input();
    }

    private void OnEnable()
    {
        Subscribe();
    }

    private void OnDisable()
    {
        Unsubscribe();
    }

    private void Subscribe()
    {

    }

    private void Unsubscribe()
    {
        
    }

    void Input()
    {
        // Order matters: rotating parts move first, so pistons and look-at parts updated after
        // them follow their new positions in the same frame; sliding parts move last.
        foreach (MovingPart item in parts)
        {
            item.UpdatePart();
        }
        if (pistons.Count != 0)
        {
            foreach (Piston item in pistons)
            {
                item.UpdatePiston();
            }
        }
        if (oneDirectionParts.Count != 0)
        {
            foreach (PartAlwaysLookOneDirection item in oneDirectionParts)
            {
                item.UpdatePart();
            }
        }

        if (blades.Count != 0)
        {
            foreach (RotatingPart item in blades)
            {
                item.UpdateBlade();
            }
        }

        if (movingParts.Count != 0)
        {
            foreach (MovingPartInSpace item in movingParts)
            {
                item.UpdatePart();
            }
        }
    }

    /// <summary>
    /// Stops only the first blade with this name; later duplicates and unknown names are left
    /// alone.
    /// </summary>
    public void findAndStopBlade(string bladeName) {
        foreach (var item in blades)
        {
            if (item.bladeName == bladeName) {
                item.TurnOffBlade();
                break;
            }
        }
    }
    /// <summary>
    /// Mirrors findAndStopBlade, turning on only the first blade with this name.
    /// </summary>
    public void findAndStartBlade(string bladeName)
    {
        foreach (var item in blades)
        {
            if (item.bladeName == bladeName)
            {
                item.TurnOnBlade();
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first blade with this name that has a parent set, skipping same-named blades
    /// without one, or null when none qualifies.
    /// </summary>
    public Transform findBladeParent(string bladeName)
    {
        foreach (var item in blades)
        {
            if (item.bladeName == bladeName && item.bladeParent)
            {
                return item.bladeParent;
            }
        }
        return null;
    }
}
