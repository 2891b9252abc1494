CREATE TABLE batch_proctrack (workflow_name VARCHAR(100), current_task_name VARCHAR(100));
CREATE TABLE batch_tasktrack (workflow_name VARCHAR(100), task_id INTEGER, task_name VARCHAR(100));
