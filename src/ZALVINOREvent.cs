/// <summary>
/// A named event that carries an optional body object; both can be changed later. TempEvent builds
/// one under a fixed temporary name.
/// </summary>
public class ZALVINOREvent : IGIIEvent{

	string _name;
	object _body;

	public ZALVINOREvent(string name, object body)
	{
		_name = name;
		_body = body;
	}

	public ZALVINOREvent(string name) : this(name, null)
	{
	}

	public virtual string Name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}

	public virtual object Body
	{
		get
		{
			return _body;
		}
		set
		{
			_body = value;
		}
	}

	public static ZALVINOREvent TempEvent(object body)
	{
		return new ZALVINOREvent("#temp#", body);
	}
}
