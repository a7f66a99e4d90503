// The start: builds the level, runs its first frame, then reads commands from standard input, one a line, as a
// player's buttons, held keys and the passing of time would give them:
//   click Name | Type.Method [arg] | Name/Type.Method [arg] | wait S | show Name | gizmos | # comment
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Level.Build();
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith('#'))
        continue;
    Console.WriteLine("> " + line);
    try
    {
        Console.Write(Run(line));
    }
    catch (Exception e)
    {
        Console.WriteLine($"{e.GetType().Name}: {e.Message}");
    }
}

static string Run(string line)
{
    if (line.StartsWith("wait "))
    {
        Engine.Run(float.Parse(line[5..], CultureInfo.InvariantCulture));
        return "";
    }
    if (line.StartsWith("show "))
        return Show(line[5..]);
    if (line.StartsWith("click "))
        return Click(line[6..]);
    if (line == "gizmos")
    {
        Engine.DrawGizmos();
        return string.Concat(Gizmos.drawn.Select(shape => $"{shape.shape} {shape.a} {shape.b} {shape.color}\n"));
    }

    int slash = line.IndexOf('/');
    string name = slash < 0 ? null : line[..slash];
    string[] call = line[(slash + 1)..].Split(' ', 2);
    string[] typeAndMethod = call[0].Split('.');
    Type type = typeof(Manager).Assembly.GetType(typeAndMethod[0]);
    if (type == null || typeAndMethod.Length != 2)
        return $"no such type: {call[0]}\n";
    MethodInfo method = type.GetMethod(typeAndMethod[1], BindingFlags.Public | BindingFlags.Instance);
    if (method == null)
        return $"no such method: {call[0]}\n";
    Component target = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && (name == null || c.name == name));
    if (target == null)
        return $"no such object: {(name == null ? "" : name + " with ")}{type.Name}\n";
    object[] args = call.Length < 2 ? new object[0] : new object[] { int.TryParse(call[1], out int number) ? number : call[1] };
    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    return "";
}

// Clicks the active button of that name; the engine ignores a click on a button that is not interactable.
static string Click(string name)
{
    Button button = GameObject.Find(name)?.GetComponent<Button>();
    if (button == null)
        return $"no such button: {name}\n";
    if (!button.interactable)
        return $"{name} is locked\n";
    button.onClick.Invoke();
    return "";
}

// The object's position, facing and the public fields of each of its components; a reference shows as its object's name.
static string Show(string name)
{
    GameObject obj = GameObject.Find(name);
    if (obj == null)
        return $"no such object: {name}\n";
    string text = $"{name} at {obj.transform.position} facing {obj.transform.forward}\n";
    foreach (Component component in obj.GetComponents<Component>().Where(c => c is not Transform))
        text += $"  {component.GetType().Name}: " + string.Join(", ", component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(field => $"{field.Name} = {Format(field.GetValue(component))}")) + "\n";
    return text;
}

static string Format(object value) => value switch
{
    null => "null",
    UnityEngine.Object obj => obj == null ? "null" : obj.name,
    IList list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
    _ => Convert.ToString(value, CultureInfo.InvariantCulture),
};
